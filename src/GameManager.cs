/*
 * Runs one race scene. Start activates the chosen player car with its engine off, turns on the
 * current level's track, gives computer cars random names, registers every car with the rank
 * calculator and shows the starting line-up. startRace then runs a countdown coroutine that sets
 * opponent speeds for the chosen mode and starts all cars and their timers. Lap events from
 * RankOfVehical end the race: once the player passes the lap limit, results are built, sorted and
 * shown, and a top-three finish can unlock and advance to the next track.
 * SessionManager.currentLevel and the selected-vehicle index are read throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pool of names from which computer drivers are drawn at random; the same name can be drawn more
/// than once.
/// </summary>
[System.Serializable]
public class ComputerNames 
{

   public string[] name;

}

/// <summary>
/// Pairs a player car controller with its display model name; the array is indexed by the
/// selected-vehicle value.
/// </summary>
[System.Serializable]
public class UserDriverInfo
{
    public RCC_CarControllerV3 driver;
    public string model;
}

/// <summary>
/// One row of the results table; both times are stored as already formatted strings.
/// </summary>
public class GameoverInfo
{
    public string driverName;
    public string vehicalName;
    public string bestLapTime;
    public string totalElapsedTime;
    public bool isUser;
}

public class GameManager : MonoBehaviour {

    public static GameManager instance;
    public Text playerBestTime, currentLapTime;
    public WWI_Controller wwiControllerScript;
    public LevelManager levelsManagerScript;
    public RankCalculatorController rankCalculatorControllerScript;
    public UIManager uIManagerScript;
    public UserDriverInfo[] driveVehicals;
    public ComputerNames computerNames;
    /// <summary>
    /// Names given to computer drivers in the order they were drawn; the results later read them
    /// back by opponent index.
    /// </summary>
    public List<string> computer_Player_Names;
    /// <summary>
    /// Set when a top-three finish advances currentLevel in this scene, so restartBtnClick knows it
    /// can step back.
    /// </summary>
    bool sessionIncreased;

    // Start is called before the first frame update
    void Start() {
        instance = this;

        //check clear the computer player names
        computer_Player_Names.Clear();

        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.GPMusic);
        driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.SetActive(true);

        // The engine stays off until the countdown in startCounter finishes.
        driveVehicals[playerPrefs.getSelectedVehical()].driver.KillEngine();
        driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().userName = playerPrefs.getUserName();

        //Assign user arrow to wwi controller
        wwiControllerScript.arrow = driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<VehicalFunctionality>().arrow.gameObject;

        //Open the track of the selected level
        levelsManagerScript.levelsInfo[SessionManager.currentLevel].gameObject.SetActive(true);

        //Pass the vehicals to rank calculator controller
        LevelInfo tmpLvlInfo = levelsManagerScript.levelsInfo[SessionManager.currentLevel];
        // One slot per opponent plus a final slot for the player, e.g. 5 opponents give 6 entries,
        // with the player at index 5.
        RankOfVehical[] rankOfVehicals = new RankOfVehical[tmpLvlInfo.oppVehInfos.Length + 1];
        for (int a = 0; a < rankOfVehicals.Length; a++) {

            if (a < rankOfVehicals.Length - 1) {

                // Each child of the opponent's mover gets a random name and adds it to the list;
                // if there are several children, the slot keeps the last one.
                foreach (Transform childTransform in tmpLvlInfo.oppVehInfos[a].vehical.transform) {
                    rankOfVehicals[a] = childTransform.gameObject.GetComponent<RankOfVehical>();
                    // Integer Random.Range excludes the upper bound, so any index from 0 to
                    // Length-1 can be picked.
                    rankOfVehicals[a].userName = computerNames.name[Random.Range(0, computerNames.name.Length)];
                    computer_Player_Names.Add(rankOfVehicals[a].userName);
                }
            } else {
                rankOfVehicals[a] = driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>();
            }
        }

        //Pass opp vehicals to rank calculator controller
        rankCalculatorControllerScript.assignVehicals(rankOfVehicals);

        //Open the track
        tmpLvlInfo.track.SetActive(true);

        //Open the vehical rank popUp
        string[] userNames = new string[tmpLvlInfo.oppVehInfos.Length + 1];
        string[] vehicalNames = new string[tmpLvlInfo.oppVehInfos.Length + 1];
        // Unlike the rank array, the player is at index 0 here, and opponent a-1 fills slot a.
        for (int a = 0; a < userNames.Length; a++) {
            if (a == 0) {
                userNames[a] = playerPrefs.getUserName();
                vehicalNames[a] = driveVehicals[playerPrefs.getSelectedVehical()].model;
            } else {

                foreach (Transform childTransform in tmpLvlInfo.oppVehInfos[a - 1].vehical.transform) {
                    userNames[a] = childTransform.gameObject.GetComponent<RankOfVehical>().userName;
                }
                vehicalNames[a] = tmpLvlInfo.oppVehInfos[a - 1].model;
            }
        }

        uIManagerScript.showStartingPopup(userNames, vehicalNames);
        uIManagerScript.closeTimer();
        uIManagerScript.closeTopbar();
    }

    /// <summary>
    /// Four one-second beats, each showing the countdown and playing its sound (three in the loop,
    /// one after), then the race starts about four seconds after the call.
    /// </summary>
    IEnumerator startCounter() {
        for (var i = 1; i <= 3; i++) {
            yield return new WaitForSeconds(1f);
            Debug.Log(i.ToString());
            uIManagerScript.showCountdown();
            GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.CountDownSFX);
        }

        yield return new WaitForSeconds(1f);
        uIManagerScript.showCountdown();
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.CountDownSFX);

        LevelInfo tmpLvlInfo = levelsManagerScript.levelsInfo[SessionManager.currentLevel];
        for (int a = 0; a < tmpLvlInfo.oppVehInfos.Length; a++) {
            // Opponent speed is its base speed plus the level's increase for the selected mode,
            // e.g. base 20 with speedInc[1] = 5 on mode 1 gives 25.
            tmpLvlInfo.oppVehInfos[a].vehical.speed = tmpLvlInfo.oppVehInfos[a].speed + tmpLvlInfo.speedInc[playerPrefs.getSelectedMode()];
            tmpLvlInfo.oppVehInfos[a].vehical.StartMove();
        }

        driveVehicals[playerPrefs.getSelectedVehical()].driver.StartEngine();
        uIManagerScript.showRanking();
        uIManagerScript.startTimer();
        // Every timer, player and opponents, starts from 0 in the same frame that the engines
        // start.
        driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().startTimer(0f);
        for (int a = 0; a < tmpLvlInfo.oppVehInfos.Length; a++) {
            foreach (Transform childTransform in tmpLvlInfo.oppVehInfos[a].vehical.transform) {
                childTransform.gameObject.GetComponent<RankOfVehical>().startTimer(0f);
            }
        }
    }

    /// <summary>
    /// The timer and top bar appear immediately, while the countdown is still running in the
    /// coroutine.
    /// </summary>
    public void startRace() {
        wwiControllerScript.restartWWI();
        StartCoroutine(startCounter());
        uIManagerScript.showTimer();
        uIManagerScript.showTopbar();
    }

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps the static events from calling a
    /// disabled manager.
    /// </summary>
    private void OnEnable() {
        WWI_Vehical.correctWay += correctWayDirection;
        WWI_Vehical.wrongWay += wrongWayDirection;
        RankOfVehical.userLapIncrease += userLapIncrease;
    }
    private void OnDisable() {
        WWI_Vehical.correctWay -= correctWayDirection;
        WWI_Vehical.wrongWay -= wrongWayDirection;
        RankOfVehical.userLapIncrease -= userLapIncrease;
    }

    void correctWayDirection() {

    }
    void wrongWayDirection() {

    }

    public void Reset_Player_Car() {
        driveVehicals[playerPrefs.getSelectedVehical()].driver.Reset_Car_Custom();
    }

    public void Show_Curret_Lap() {
    }

    /// <summary>
    /// Runs on each player lap increase and resets the wrong-way check. The race ends once
    /// currentLap reaches laps + 1, e.g. with the 3 laps set by LevelManager this happens on lap
    /// count 4.
    /// </summary>
    void userLapIncrease() {
        wwiControllerScript.restartWWI();

        if (driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().currentLap >= playerPrefs.getLaps() + 1) {
            driveVehicals[playerPrefs.getSelectedVehical()].driver.KillEngine();
            LevelInfo tmpLvlInfo = levelsManagerScript.levelsInfo[SessionManager.currentLevel];
            GameoverInfo[] gOInfos = new GameoverInfo[tmpLvlInfo.oppVehInfos.Length + 1];

            // 300 cash is added on every finish, whatever the rank.
            playerPrefs.incTotalCash(300);
            driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>().stopTimer();

            for (int a = 0; a < tmpLvlInfo.oppVehInfos.Length; a++) {
                // Disabling the spline mover stops the opponent in place.
                tmpLvlInfo.oppVehInfos[a].vehical.enabled = false;

                foreach (Transform childTransform in tmpLvlInfo.oppVehInfos[a].vehical.transform) {
                    childTransform.gameObject.GetComponent<RankOfVehical>().stopTimer();

                    RankOfVehical rOVScript = childTransform.gameObject.GetComponent<RankOfVehical>();
                    rOVScript.calculateComputerVehicalTime();
                    gOInfos[a] = new GameoverInfo();
                    // The driver name is taken by opponent index, which lines up with the drawing
                    // order when each opponent has exactly one child.
                    gOInfos[a].driverName = computer_Player_Names[a];
                    // If a computer driver drew the player's name, its first occurrence is
                    // removed, which shifts the later entries of the list.
                    if (computer_Player_Names.Contains(playerPrefs.getUserName())) {
                        computer_Player_Names.Remove(playerPrefs.getUserName());
                    }
                    // Opponent times are drawn at random: best lap 85 to 119 and total 150 to 199
                    // seconds, because the integer bound is exclusive.
                    gOInfos[a].bestLapTime = uIManagerScript.timer.getFormatedTime(Random.Range(85,120));
                    gOInfos[a].totalElapsedTime = uIManagerScript.timer.getFormatedTime(Random.Range(150,200));
                    gOInfos[a].vehicalName  = tmpLvlInfo.oppVehInfos[a].model;
                    gOInfos[a].isUser = false;
                }
            }

            uIManagerScript.closeTimer();
            uIManagerScript.stopTimer();
            uIManagerScript.closeTopbar();

            RankOfVehical userRoVScript = driveVehicals[playerPrefs.getSelectedVehical()].driver.gameObject.GetComponent<RankOfVehical>();
            // The player's row takes the last slot and uses its measured best lap and elapsed
            // times.
            gOInfos[tmpLvlInfo.oppVehInfos.Length] = new GameoverInfo();
            gOInfos[tmpLvlInfo.oppVehInfos.Length].driverName = userRoVScript.userName;
            gOInfos[tmpLvlInfo.oppVehInfos.Length].bestLapTime = uIManagerScript.timer.getFormatedTime(userRoVScript.bestLapTime);
            gOInfos[tmpLvlInfo.oppVehInfos.Length].totalElapsedTime = uIManagerScript.timer.getFormatedTime(userRoVScript.elapsedTime);
            gOInfos[tmpLvlInfo.oppVehInfos.Length].vehicalName = driveVehicals[playerPrefs.getSelectedVehical()].model;
            gOInfos[tmpLvlInfo.oppVehInfos.Length].isUser = true;

            //Sort gameover info by elapsed time
            System.Array.Sort(gOInfos,
              delegate (GameoverInfo x, GameoverInfo y)
              {
                  // This compares the formatted strings, not numbers, so the order follows text
                  // comparison of the formatted times.
                  return x.totalElapsedTime.CompareTo(y.totalElapsedTime);
              });

            //Open GameOver Panel
            uIManagerScript.showGameover(gOInfos);

            // The rank is the 1-based position after sorting, so positions 1 to 3 qualify.
            if (getUserRank(gOInfos) <= 3) {
                //Unlock next track
                if (SessionManager.currentLevel == playerPrefs.getMaxUnlockedLvl() - 1)
                    playerPrefs.incMaxUnlockedLvl(1);

                //Increase the current session track
                if (levelsManagerScript.levelsInfo.Length - 1 > SessionManager.currentLevel) {
                    SessionManager.currentLevel++;
                    sessionIncreased = true;
                }
            }

            GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.GameOverSFX);

            Debug.Log("GameOver");
            playerPrefs.updateChartboostChk();
        }
    }

    /// <summary>
    /// Returns the 1-based position of the row marked isUser, or the array length if there is none.
    /// </summary>
    int getUserRank(GameoverInfo[] gOUserInfos) {

        int userRank = gOUserInfos.Length;

        for (int a = 0; a < gOUserInfos.Length; a++) {
            if (gOUserInfos[a].isUser) {
                return a + 1;
            }
        }

        return userRank;
    }

    public void pauseBtnClick() {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        // A timeScale of 0 freezes scaled time, which also halts WaitForSeconds and any motion
        // scaled by deltaTime.
        Time.timeScale = 0;
        uIManagerScript.showPausePanel();
    }

    public void homeBtnClick() {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        // The scale is set back to 1 before leaving, so the next scene does not start frozen.
        Time.timeScale = 1f;
        uIManagerScript.closePausePanel();
        uIManagerScript.showLoadingScreen();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }

    public void resumeBtnClick() {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        Time.timeScale = 1f;
        uIManagerScript.closePausePanel();
    }

    public void restartBtnClick(bool changeSession) {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        Time.timeScale = 1f;
        uIManagerScript.closePausePanel();
        uIManagerScript.showLoadingScreen();
        // A top-three finish below the last track has already advanced currentLevel, so passing true
        // steps back to replay the same track; without that advance the level stays.
        if (SessionManager.currentLevel > 0 && changeSession && sessionIncreased) {
            SessionManager.currentLevel--;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
    }
}
