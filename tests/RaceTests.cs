/*
 * Exercises the race scene end to end through the Play base class. Each test loads GamePlay with a
 * chosen level and moves the player's car or an opponent by teleporting it along z, one frame per
 * point. It then asserts on the HUD, saved preferences, sounds and vehicle state that the game
 * code produces. Rank instead builds a bare scene holding only a ranking controller and
 * hand-placed vehicles, to check the sort order on its own. Handlers added to static events are
 * removed before a test returns, so they cannot fire in later tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Play
{
    /// <summary>
    /// Opponents keep their RankOfVehical on the first child of the vehicle object, while the
    /// player's car holds it on its root (see Car.GetComponent below).
    /// </summary>
    static RankOfVehical Driver(OppVehInfo opponent) => opponent.vehical.transform.GetChild(0).GetComponent<RankOfVehical>();

    [Fact]
    public void RaceSetup_ShowsCarLevelOpponentsAndStartingPopup()
    {
        // A stale lap count of 5 is stored before loading, so the final check that getLaps returns
        // 3 shows the race setup replaces the saved value rather than reading it back.
        PlayerPrefs.SetInt(Constants.kCURRENT_LAP, 5);
        GameManager game = Race(1);
        UIManager ui = game.uIManagerScript;
        LevelInfo level = game.levelsManagerScript.levelsInfo[1];
        // Race music is expected to be playing after the two load frames, before startRace is ever
        // called.
        Assert.Equal(("RaceMusic", true), (Music.clip.name, Music.isPlaying));
        Assert.True(Car.gameObject.activeSelf);
        Assert.False(Car.engineRunning);
        // The wrong-way controller must hold the very arrow object attached to the player's car,
        // so the arrow it steers is the one on screen.
        Assert.Same(Car.GetComponent<VehicalFunctionality>().arrow.gameObject, game.wwiControllerScript.arrow);
        Assert.True(level.gameObject.activeSelf && level.track.activeSelf);
        Assert.False(game.levelsManagerScript.levelsInfo[0].gameObject.activeSelf);
        // Opponent names are drawn from computerNames and can vary, so they are collected here and
        // reused to check the popup's driver order: player first, then opponents in oppVehInfos
        // order.
        string[] opponents = level.oppVehInfos.Select(o => Driver(o).userName).ToArray();
        Assert.All(opponents, name => Assert.Contains(name, game.computerNames.name));
        Assert.Equal(3, game.rankCalculatorControllerScript.vehicals.Length);
        Assert.True(ui.startingPopupUI.main.activeSelf);
        Assert.Equal(new[] { "1", "2", "3" }, ui.startingPopupUI.rankNos.Select(t => t.text));
        Assert.Equal(new[] { "Player1" }.Concat(opponents), ui.startingPopupUI.drivers.Select(t => t.text));
        Assert.Equal(new[] { "Coupe", "Pickup", "Van" }, ui.startingPopupUI.vehicals.Select(t => t.text));
        // The timer and top bar stay hidden until startRace.
        Assert.False(ui.timer.gameObject.activeSelf || ui.topbar.activeSelf);
        Assert.Equal(3, playerPrefs.getLaps());
    }

    [Fact]
    public void RaceStart_CountsDownThenReleasesEveryone()
    {
        // The mode is set before loading; with mode 2 the opponent's speed at GO is expected to be
        // its configured speed plus 6.
        playerPrefs.setSelectedMode(2);
        GameManager game = Race();
        UIManager ui = game.uIManagerScript;
        game.startRace();
        Assert.True(ui.timer.gameObject.activeSelf && ui.topbar.activeSelf);
        Assert.Equal(0, game.wwiControllerScript.currentPoint);
        // Each tick records the single active countdown object's name plus the effects clip, so
        // the expected array covers sight and sound: 3/Beep1, 2/Beep2, 1/Beep3, GO/Beep1, the beep
        // wrapping after three.
        string[] ticks = new string[4];
        for (int i = 0; i < ticks.Length; i++)
        {
            // Checked before each one-second step, so the engine is confirmed off right up to GO.
            Assert.False(Car.engineRunning);
            Host.Run(1f);
            ticks[i] = ui.countdown.Single(c => c.activeSelf).name + " " + Fx.clip.name;
        }
        Assert.Equal(new[] { "3 Beep1", "2 Beep2", "1 Beep3", "GO Beep1" }, ticks);
        OppVehInfo opponent = game.levelsManagerScript.levelsInfo[0].oppVehInfos[0];
        Assert.Equal(opponent.speed + 6f, opponent.vehical.speed);
        Vector3 from = opponent.vehical.transform.position;
        Host.Frame();
        Assert.NotEqual(from, opponent.vehical.transform.position);
        Assert.True(Car.engineRunning && ui.rankUI.rank.activeSelf);
        // One frame after GO, the HUD timer, the player's elapsed time and the opponent's lap time
        // are each expected to read 0.02, the length of that single frame, compared to four
        // decimals.
        Assert.Equal(0.02f, ui.timer.time, 4);
        Assert.Equal(0.02f, Car.GetComponent<RankOfVehical>().elapsedTime, 4);
        Assert.Equal(0.02f, Driver(opponent).currentLapTime, 4);
    }

    [Fact]
    public void LapsAndCheckpoints_AdvanceCountersHudAndLapEvent()
    {
        GameManager game = Started();
        RankOfVehical user = Car.GetComponent<RankOfVehical>();
        // Passing z 35 then 40 crosses the checkpoint, advancing nextCheckPoint from its start to
        // 1.
        Drive(Car, 35f, 40f);
        Assert.Equal(1, user.nextCheckPoint);
        // currentPoint is forced to 2 so the lap crossing can be seen resetting it to 0.
        game.wwiControllerScript.currentPoint = 2;
        // Lap teleports from z 0 to 5 across the start line; with the checkpoint already passed,
        // the lap counts, giving lap 2 and nextCheckPoint -1.
        Lap(Car);
        Assert.Equal((2, -1), (user.currentLap, user.nextCheckPoint));
        Assert.Equal("2/2", game.currentLapTime.text);
        Assert.Matches("^01:[0-9]{2}:000$", game.playerBestTime.text);
        Assert.True(user.bestLapTime > 0f);
        Assert.Equal(0, game.wwiControllerScript.currentPoint);

        OppVehInfo opponent = game.levelsManagerScript.levelsInfo[0].oppVehInfos[0];
        // Disabling the opponent's driving script leaves the teleports as its only movement.
        opponent.vehical.enabled = false;
        Drive(opponent.vehical, 35f, 40f);
        Lap(opponent.vehical);
        Assert.Equal((3, -1), (Driver(opponent).currentLap, Driver(opponent).nextCheckPoint));
        Assert.Equal(0, game.wwiControllerScript.currentPoint);
    }

    [Fact]
    public void LiveRanking_BroadcastsNamesToTheRankList()
    {
        GameManager game = Started();
        // Waiting just over a second gives the ranking controller time to broadcast at least once.
        Host.Run(1.1f);
        RankDetail[] rows = game.uIManagerScript.rankUI.rankDetails;
        Assert.Equal(new[] { "1", "2", "3" }, rows.Take(3).Select(r => r.no.text));
        Assert.Contains("Player1", rows.Select(r => r.name.text));
        // A fourth row exists but stays hidden because only three vehicles race.
        Assert.False(rows[3].mainObj.activeSelf);
    }

    /// <summary>Ranks vehicles given as (name, lap, next checkpoint, distance to it).</summary>
    static string[] Rank(params (string name, int lap, int checkpoint, float distance)[] cars)
    {
        // Clears the scene the Play constructor loaded, so only the objects built below exist; it
        // also isolates repeated calls within one test.
        Host.Reset();
        RankCalculatorController ranking = null;
        RankOfVehical[] vehicals = new RankOfVehical[cars.Length];
        Host.Build(() =>
        {
            ranking = Scenes.Add<RankCalculatorController>("Ranking");
            // Zero delay makes the ranking recompute on the next frame instead of after a wait.
            ranking.delayBetweenUpdate = 0f;
            ranking.checkpointsParent = Scenes.Make("Checkpoints");
            Scenes.Make("Checkpoint", ranking.checkpointsParent.transform);
            for (int i = 0; i < cars.Length; i++)
            {
                RankOfVehical v = vehicals[i] = Scenes.Add<RankOfVehical>(cars[i].name);
                // Disabled so the vehicle's own update cannot change the hand-set lap and
                // checkpoint values.
                v.enabled = false;
                v.isUser = true;
                (v.userName, v.currentLap, v.nextCheckPoint) = (cars[i].name, cars[i].lap, cars[i].checkpoint);
                // Each vehicle sits at x equal to its given distance; the expected orders below
                // rank a smaller value ahead among equals.
                v.transform.localPosition = new Vector3(cars[i].distance, 0f, 0f);
            }
        });
        Host.Frame();
        ranking.assignVehicals(vehicals);
        string[] names = null;
        // The listener keeps the names from the next broadcast and is removed right after, so the
        // result is null if no broadcast happened that frame.
        RankCalculatorController.RankingEvent listen = n => names = n;
        RankCalculatorController.rankingEvent += listen;
        Host.Frame();
        RankCalculatorController.rankingEvent -= listen;
        return names;
    }

    [Fact]
    public void LiveRanking_OrdersByLapThenCheckpointThenDistance()
    {
        // A higher lap wins even with equal checkpoint and distance.
        Assert.Equal(new[] { "opponent", "user" }, Rank(("user", 1, 0, 5f), ("opponent", 3, 0, 5f)));
        // On the same lap, checkpoint 3 beats checkpoint 1, then the shorter distance wins: B (5)
        // before A (10), D (8) before C (20).
        Assert.Equal(new[] { "B", "A", "D", "C" }, Rank(("A", 1, 3, 10f), ("B", 1, 3, 5f), ("C", 1, 1, 20f), ("D", 1, 1, 8f)));
        // Lap outranks checkpoint: C and D trail both lap-3 cars, and C's checkpoint 2 puts it
        // ahead of D's checkpoint 0 despite distances.
        Assert.Equal(new[] { "B", "A", "C", "D" }, Rank(("A", 3, 2, 10f), ("B", 3, 2, 5f), ("C", 1, 2, 1f), ("D", 1, 0, 8f)));
    }

    [Fact]
    public void RaceFinish_PaysUnlocksAndShowsResultsWithOpponentNames()
    {
        GameManager game = Started();
        Lap(Car);
        Lap(Car);
        // After two laps the race is still running; the third lap finishes it.
        Assert.False(game.uIManagerScript.gameoverPopupUI.main.activeSelf);
        Lap(Car);
        GameoverPopupUI over = game.uIManagerScript.gameoverPopupUI;
        LevelInfo level = game.levelsManagerScript.levelsInfo[0];
        Assert.True(over.main.activeSelf);
        Assert.Equal("Player1", over.drivers[0].text);
        Assert.Equal(game.uIManagerScript.timer.getFormatedTime(Car.GetComponent<RankOfVehical>().bestLapTime), over.bestLapTime[0].text);
        Assert.Equal(new[] { "1", "2", "3" }, over.rankNos.Select(t => t.text));
        // Opponent rows pair each name with its model, and both sides are sorted by model, so the
        // check holds in whichever order the opponents are listed.
        var opponents = level.oppVehInfos.Select(o => (Driver(o).userName, o.model)).OrderBy(r => r.model);
        Assert.Equal(opponents, over.drivers.Zip(over.vehicals, (d, v) => (d.text, v.text)).Skip(1).OrderBy(r => r.Item2));
        string[] totals = over.totalTime.Select(t => t.text).ToArray();
        // The total-time strings are expected to be already in ordinal order, which the test
        // treats as ascending times.
        Assert.Equal(totals.OrderBy(t => t, System.StringComparer.Ordinal), totals);
        Assert.Equal(300, playerPrefs.getTotalCash());
        Assert.False(Car.engineRunning);
        Assert.All(level.oppVehInfos, o => Assert.False(o.vehical.enabled));
        // Clock values are captured and compared again one frame later, so any clock still running
        // would fail the check.
        float elapsed = Car.GetComponent<RankOfVehical>().elapsedTime, lapTime = Driver(level.oppVehInfos[0]).currentLapTime;
        Host.Frame();
        Assert.Equal((elapsed, lapTime), (Car.GetComponent<RankOfVehical>().elapsedTime, Driver(level.oppVehInfos[0]).currentLapTime));
        Assert.False(game.uIManagerScript.timer.gameObject.activeSelf);
        // Finishing level 0 raises the max unlocked level to 2 and moves the current level on to
        // 1.
        Assert.Equal((2, 1), (playerPrefs.getMaxUnlockedLvl(), SessionManager.currentLevel));
        Assert.Equal("GameOver", Fx.clip.name);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.CHARTBOOSTCOUNT, 0));
    }

    [Fact]
    public void RaceFinish_UnlocksOnlyFromTheHighestTrackAndStaysOnTheLast()
    {
        // With 3 already unlocked, finishing level 0 leaves the max at 3 but still advances the
        // current level.
        PlayerPrefs.SetInt(Constants.KMAXUNLOCKEDLVL, 3);
        Started(0);
        Lap(Car); Lap(Car); Lap(Car);
        Assert.Equal((3, 1), (playerPrefs.getMaxUnlockedLvl(), SessionManager.currentLevel));
        // Finishing level 2 raises the max to 4, yet the current level stays at 2.
        Started(2);
        Lap(Car); Lap(Car); Lap(Car);
        Assert.Equal((4, 2), (playerPrefs.getMaxUnlockedLvl(), SessionManager.currentLevel));
        GameManager.instance.homeBtnClick();
        Host.Frame();
        SharedContent menu = Host.Find<SharedContent>();
        menu.mainMenu.openModeSelection();
        Host.Frame();
        menu.gameModes.selectGameDifficulty(1);
        Assert.True(menu.levelselection.gameObject.activeSelf && !menu.gameModes.gameObject.activeSelf);
        Assert.All(menu.levelselection.Levels, l => Assert.True(l.GetComponent<Button>().interactable));
        // Two wins at 300 each give the 600 coins shown.
        Assert.Equal("600", menu.coins.text);
    }

    [Fact]
    public void PauseResumeHomeRestart_SwitchTimeAndScenes()
    {
        GameManager game = Started(1);
        UIManager ui = game.uIManagerScript;
        game.pauseBtnClick();
        // Pausing freezes game time by setting timeScale to 0; resuming restores 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.pausePanel.activeSelf);
        game.resumeBtnClick();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.pausePanel.activeSelf);
        game.pauseBtnClick();
        // Restarting from a pause must restore timeScale, keep the level and show the loading
        // screen; with true it is expected to load a new GameManager after a frame.
        game.restartBtnClick(false);
        Assert.Equal((1f, 1), (Time.timeScale, SessionManager.currentLevel));
        Assert.True(ui.loadingScreen.activeSelf && !ui.pausePanel.activeSelf);
        game.restartBtnClick(true);
        Assert.Equal(1, SessionManager.currentLevel);
        Host.Frame();
        Assert.NotSame(game, Host.Find<GameManager>());
        // After finishing level 1 or 2, restart is expected to put the level just raced back into
        // SessionManager.currentLevel.
        foreach (int level in new[] { 1, 2 })
        {
            game = Started(level);
            Lap(Car); Lap(Car); Lap(Car);
            game.restartBtnClick(true);
            Assert.Equal(level, SessionManager.currentLevel);
        }
        // Home is pressed while paused, so the check also covers timeScale being restored on
        // leaving.
        game.pauseBtnClick();
        game.homeBtnClick();
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Host.Find<SharedContent>());
        Assert.Null(Host.Find<GameManager>());
    }

    [Fact]
    public void ResetCar_SetsThePlayersCarUprightAndStopped()
    {
        GameManager game = Race();
        Car.transform.rotation = Quaternion.Euler(new Vector3(30f, 90f, 10f));
        Car.speed = 50f;
        // Expected to keep the 90 degree yaw, zero pitch and roll, and stop the car.
        game.Reset_Player_Car();
        Assert.Equal(new Vector3(0f, 90f, 0f), Car.transform.eulerAngles);
        Assert.Equal(0f, Car.speed);
    }

    [Fact]
    public void WrongWay_GatesMoveTheArrowAndHeadingRaisesEvents()
    {
        WWI_Controller wwi = Started().wwiControllerScript;
        ArrowAnim arrow = wwi.arrow.GetComponent<ArrowAnim>();
        Assert.Same(wwi.points[0].outSide.transform, arrow.location);
        // Driving forward through the gate area moves currentPoint to 1 and the arrow to that
        // point's outside marker; driving back returns to 0 and shows point 0's inside marker.
        Drive(Car, 14f, 18f, 20f, 22f, 26f);
        Assert.Equal(1, wwi.currentPoint);
        Assert.Same(wwi.points[1].outSide.transform, arrow.location);
        Drive(Car, 22f, 20f, 18f, 14f);
        Assert.Equal(0, wwi.currentPoint);
        Assert.Same(wwi.points[0].inSide.transform, arrow.location);

        int correct = 0, wrong = 0;
        WWI_Vehical.CorrectWay onCorrect = () => correct++;
        WWI_Vehical.WrongWay onWrong = () => wrong++;
        WWI_Vehical.correctWay += onCorrect;
        WWI_Vehical.wrongWay += onWrong;
        // A tenth of a second spans several frames, yet each heading raises its event only once:
        // yaw 10 counts one correct, 180 one wrong, then 0 and 200 add a second of each.
        Car.transform.rotation = Quaternion.Euler(new Vector3(0f, 10f, 0f));
        Host.Run(0.1f);
        Assert.Equal((1, 0), (correct, wrong));
        Car.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        Host.Run(0.1f);
        Assert.Equal((1, 1), (correct, wrong));
        Car.transform.rotation = Quaternion.Euler(Vector3.zero);
        Host.Run(0.1f);
        Car.transform.rotation = Quaternion.Euler(new Vector3(0f, 200f, 0f));
        Host.Run(0.1f);
        Assert.Equal((2, 2), (correct, wrong));
        WWI_Vehical.correctWay -= onCorrect;
        WWI_Vehical.wrongWay -= onWrong;
    }
}
