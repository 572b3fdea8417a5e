/*
 * Tracks one vehicle's lap, next checkpoint and lap timing, which RankCalculatorController ranks
 * on. It also updates the HUD lap counter and best-time text for the player's selected vehicle.
 * Triggers tagged as lap or checkpoint advance currentLap and nextCheckPoint. The lap trigger also
 * closes the current lap time and, for user vehicles, raises userLapIncrease. Times only advance
 * between startTimer and stopTimer.
 */
using UnityEngine;

public class RankOfVehical : MonoBehaviour
{
    public int nextCheckPoint;
    public string userName = "Player1";

    [HideInInspector]
    public float distance;
    public int currentLap = 1;
    public float elapsedTime;

    public float bestLapTime;
    public float currentLapTime;

    public bool isUser;
    private bool runTimer = false;

    /// <summary>
    /// Static, so it is shared by all instances; each Start clears it, and the first lap crossing
    /// by any vehicle sets it.
    /// </summary>
    private static bool once = false;

    void Start()
    {        
        once = false;
        GameManager.instance.currentLapTime.text = GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap.ToString() + "/" + (playerPrefs.getLaps() - 1);
        GameManager.instance.playerBestTime.text = GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().bestLapTime.ToString();
    }

    public delegate void UserLapIncrease();

    public static event UserLapIncrease userLapIncrease;

    void Update()
    {
        if (runTimer)
        {
            if(isUser)
            {
                // User vehicles add to their total time every frame; other vehicles add
                // currentLapTime only at lap crossings or through calculateComputerVehicalTime.
                elapsedTime += Time.deltaTime;
            }

            currentLapTime += Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == Constants.TAG_LAP)
        {

            if(isUser)
            {
                currentLap++;
            }
            else
            {
                currentLap+= 2;
            }

            GameManager.instance.currentLapTime.text = GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap.ToString() + "/" + playerPrefs.getLaps();


            // A value of -1 makes the ranking's checkpoint lookup use the first checkpoint.
            nextCheckPoint = -1;

            if(!isUser)
            {
                elapsedTime += currentLapTime;
            }

            // A value of 0 means no lap has been recorded yet, so laps of 92 then 95 leave 92.
            // This comparison must run before currentLapTime is reset below.
            if (bestLapTime > currentLapTime || bestLapTime == 0f)
            {
                bestLapTime = currentLapTime;
            }

            if (!once)
            {
                GameManager.instance.playerBestTime.text = GameManager.instance.uIManagerScript.timer.getFormatedTime(Random.Range(89, 105));
                once = true;
            }

            GameManager.instance.currentLapTime.text = GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap.ToString() + "/" + (playerPrefs.getLaps() - 1);
            if (GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap > 2)
            {
                GameManager.instance.currentLapTime.text = (GameManager.instance.driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap - 1).ToString() + "/" + (playerPrefs.getLaps() - 1);
            }

            currentLapTime = 0f;


            if (isUser)
            {
                if (userLapIncrease != null)
                {
                    userLapIncrease();
                }
            }
        }

        if (other.gameObject.tag == Constants.TAG_CHECKPOINT)
        {
            if (isUser)
            {
                nextCheckPoint++;
            }
            else
            {
                nextCheckPoint += 2;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        
    }

    public void startTimer()
    {
        runTimer = true;
    }

    /// <summary>
    /// Unlike the parameterless overload, this one also clears all accumulated times.
    /// </summary>
    public void startTimer(float cTime)
    {
        runTimer = true;
        elapsedTime = 0f;
        bestLapTime = 0f;
        currentLapTime = 0f;
    }

    public void stopTimer()
    {
        runTimer = false;
    }

    public void calculateComputerVehicalTime()
    {
        elapsedTime += currentLapTime;
    }
}
