/*
 * Each frame, casts a ray of rayDistance along the object's local down axis against
 * raycastCollideLayer. It raises static events when the ray starts or stops hitting.
 */
using UnityEngine;

public class VehicalFunctionality : MonoBehaviour
{
    public delegate void CarCollide_Enter();
    public static event CarCollide_Enter carCollide_Enter;

    public delegate void CarCollide_Exit();
    public static event CarCollide_Exit carCollide_Exit;

    public LayerMask raycastCollideLayer;
    private float rayDistance = 1f;

    public ArrowAnim arrow;

	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// The paired flags make the events edge-triggered, so each one fires once per change of state.
    /// Both start false, so the first frame fires whichever event matches the current state.
    /// </summary>
    bool isEnterTriggered = false;
    bool isExitTriggered = false;

	// Update is called once per frame
	void Update ()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0f, -1f, 0f)), out hit, rayDistance, raycastCollideLayer))
        {
            // DrawRay shows only in the Scene view: yellow up to the hit point, or white at full
            // length when nothing is hit.
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(0f, -1f, 0f)) * hit.distance, Color.yellow);
            if(!isEnterTriggered)
            {
                isEnterTriggered = true;
                isExitTriggered = false;
                if(carCollide_Enter != null)
                {
                    carCollide_Enter();
                }
            }
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(0f, -1f, 0f)) * rayDistance, Color.white);
            if(!isExitTriggered)
            {
                isExitTriggered = true;
                isEnterTriggered = false;
                if (carCollide_Exit != null)
                {
                    carCollide_Exit();
                }
            }
        }
	}
}
