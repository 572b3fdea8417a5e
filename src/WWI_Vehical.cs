/*
 * Compares the vehicle's heading with the arrow's and raises correctWay or wrongWay when the match
 * changes. It also tracks passes through point boxes to move WWI_Controller forward or back.
 * mainDiff, the absolute yaw offset between vehicle and arrow, is sampled 0.1 seconds after Start
 * and serves as the baseline for later checks.
 */
using UnityEngine;
using System.Collections;

public class WWI_Vehical : MonoBehaviour
{
    #region Events

	public delegate void WrongWay ();
	public static event WrongWay wrongWay;

	public delegate void CorrectWay ();
	public static event CorrectWay correctWay;

    #endregion

    #region Vehical Detail

    public WWI_Controller wwiControllerScript;
    float mainDiff;

    /// <summary>
    /// Starts false, so wrongWay cannot fire until correctWay has fired once, and each event fires
    /// only on a change.
    /// </summary>
    private bool isCorrectWayTriggerd = false;

    #endregion

    #region Trigger Detail

    private bool isInTriggered = false;
    private bool isOutTriggered = false;

    #endregion

    #region Start in a frame

    void Start()
    {
        StartCoroutine(calculateMainDiff());
    }

    IEnumerator calculateMainDiff()
    {
        yield return new WaitForSeconds(0.1f);
        mainDiff = gameObject.transform.localRotation.eulerAngles.y - wwiControllerScript.arrow.transform.localRotation.eulerAngles.y;

        if(mainDiff < 0f)
        {
            mainDiff = -mainDiff;
        }
    }

    #endregion

    #region Update

    void Update ()
    {
        // Computes |(|vehicle yaw - mainDiff|) - arrow yaw|; for example, yaw 100, mainDiff 10 and
        // arrow 90 give 0.
        float checkDiff = getPosDifference(getPosDifference(gameObject.transform.localRotation.eulerAngles.y, mainDiff), wwiControllerScript.arrow.transform.localRotation.eulerAngles.y);

        // Differences within 15 degrees of 0 (or of 360, the same heading) count as correct; e.g. 0,
        // 10 or 350 passes, 90 or 200 does not.
        if(checkDiff < 15f || checkDiff > 345f)
        {
            // For Correct Way
            if (correctWay != null && !isCorrectWayTriggerd)
            {
                isCorrectWayTriggerd = true;
                correctWay();
            }
        }
        else
        {
            // For Wrong Way
            if(wrongWay != null && isCorrectWayTriggerd)
            {
                isCorrectWayTriggerd = false;
                wrongWay();
            }
        }
	}

    private float getPosDifference(float val1, float val2)
    {
        float l = val1 - val2;
        if (l < 0f)
        {
            l = -l;
        }

        return l;
    }

    #endregion

    #region Trigger Enter & Exit

    void OnTriggerEnter(Collider other)
    {
        // Entering an in box first marks forward travel, and entering an out box first marks
        // backward travel; once one flag is set, entering the other box does not set the other
        // flag.
        if(other.gameObject.tag == Constants.TAG_WWI_IN)
        {
            if (!isOutTriggered)
            {
                isInTriggered = true;
            }
        }

        if(other.gameObject.tag == Constants.TAG_WWI_OUT)
        {
            if(!isInTriggered)
            {
                isOutTriggered = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving an out box with the in flag set means the point was crossed forward, so entering
        // in then leaving out advances. The reverse order, ending on leaving an in box, steps
        // back.
        if(other.gameObject.tag == Constants.TAG_WWI_OUT)
        {
            isOutTriggered = true;
            if (isInTriggered && isOutTriggered)
            {
                isInTriggered = false;
                isOutTriggered = false;
                wwiControllerScript.pointToNextPoint(other.gameObject.GetComponent<WWI_BoxInfo>()._index);
            }
        }

        if (other.gameObject.tag == Constants.TAG_WWI_IN)
        {
            isInTriggered = true;
            if (isInTriggered && isOutTriggered)
            {
                isInTriggered = false;
                isOutTriggered = false;
                wwiControllerScript.pointToPreviousPoint();
            }
        }
    }

    #endregion
}
