/*
 * Watches the RCC_CarControllerV3 speed on this object and raises onOverSpeedLimit while the speed
 * is above speedLimit.
 */
using UnityEngine;

public class VehicalSpeedMonitor : MonoBehaviour
{
    public delegate void OverSpeedLimit();
    public static event OverSpeedLimit onOverSpeedLimit;

    public delegate void CollideWithOtherItem();
    public static event CollideWithOtherItem onCollideWithOtherItem;

    RCC_CarControllerV3 vehical;

    public float speedLimit = 45f;
    public float recheckSpeedAfter = 5f;

    float tmpRecheckSpeedAfter = 5f;
    private bool firstSpeedExceed = true;

    void Start()
    {
        vehical = this.gameObject.GetComponent<RCC_CarControllerV3>();
        tmpRecheckSpeedAfter = recheckSpeedAfter;
    }

    void Update()
    {
        // Fires at once on passing the limit, then again every recheckSpeedAfter seconds while
        // still over it. With limit 45 and recheck 5, twelve seconds at 50 give events at 0, 5 and
        // 10. Dropping to or below the limit resets both the flag and the countdown.
        if(vehical.speed > speedLimit)
        {
            if(firstSpeedExceed && onOverSpeedLimit != null)
            {
                firstSpeedExceed = false;
                onOverSpeedLimit();
            }

            tmpRecheckSpeedAfter -= Time.deltaTime;
            if(tmpRecheckSpeedAfter <= 0f)
            {
                tmpRecheckSpeedAfter = recheckSpeedAfter;

                if (onOverSpeedLimit != null)
                {
                    onOverSpeedLimit();
                }
            }
        }
        else
        {
            tmpRecheckSpeedAfter = recheckSpeedAfter;
            firstSpeedExceed = true;
        }
    }
}
