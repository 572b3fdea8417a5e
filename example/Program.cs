// The start: does the engine's part (Scenes.cs builds the scenes) and plays the game through as a
// person would, printing at each step what the player sees. Everything printed is read from the
// scripts' own objects; the host only clicks, steers and sets the throttle.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Seconds of game time per simulated frame; every Run and Frame call below advances the clock
    /// by this much.
    /// </summary>
    const float Step = 0.02f;

    static void Say(string step, string what) => Console.WriteLine($"[{step}] {what}");

    static string Open(string root) =>
        string.Join(", ", Host.Find(root).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));

    static string Playing(AudioSource source) => source.isPlaying ? source.clip.name : "-";

    static string Sound() =>
        $"music: {Playing(GTSoundManager.instance_._audioSource)}, sound: {Playing(GTSoundManager.instance_.GetComponent<AudioSource>())}";

    static string Levels(LevelSelection selection) =>
        string.Join(", ", selection.Levels.Select(l => l.name + (l.GetComponent<UnityEngine.UI.Button>().interactable ? " open" : " locked")));

    static string Ranking(UIManager ui) =>
        string.Join(", ", ui.rankUI.rankDetails.Where(r => r.mainObj.activeSelf).Select(r => r.no.text + ". " + r.name.text));

    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Host.Run(0.5f, Step);
        Say("Splash", "frame-rate readout: " + string.Join(" ", Host.Labels));
        // The splash moves on after one second of scaled time, so 0.5 plus 0.6 seconds lands on
        // the built main menu.
        Host.Run(0.6f, Step);

        SharedContent shared = Host.Find<SharedContent>();
        Say("Main menu", $"open: {Open("Canvas")}; coins: {shared.coins.text}; {Sound()}");
        shared.mainMenu.openModeSelection();
        Host.Frame(Step);
        Say("Modes", $"open: {Open("Canvas")}; {Sound()}");
        shared.gameModes.selectGameMode(0);
        Host.Frame(Step);
        Say("Modes", $"free mode image: {shared.gameModes.freeModeImg.sprite.name}");
        shared.gameModes.selectGameDifficulty(1);
        Host.Frame(Step);
        Say("Difficulty", $"medium chosen; open: {Open("Canvas")}; {Levels(shared.levelselection)}; coins: {shared.coins.text}");
        shared.levelselection.LevelClicked(0);
        Say("Level 1", $"open: {Open("Canvas")}");
        // Loading the race takes two frames after the click, as the level-selection test also
        // waits two.
        Host.Run(2 * Step, Step);

        GameManager game = GameManager.instance;
        UIManager ui = game.uIManagerScript;
        Say("Race", $"{Sound()}; lap: {game.currentLapTime.text}; timer shown: {ui.timer.gameObject.activeSelf}; top bar shown: {ui.topbar.activeSelf}");
        for (int i = 0; i < ui.startingPopupUI.drivers.Length; i++)
            Say("Starting popup", $"{ui.startingPopupUI.rankNos[i].text}. {ui.startingPopupUI.drivers[i].text} in the {ui.startingPopupUI.vehicals[i].text}");

        ui.startingPopupUI.main.SetActive(false);
        game.startRace();
        string shown = null;
        // The countdown is over once the ranking panel shows; a line prints only when the shown
        // tick changes, not every frame.
        while (!ui.rankUI.rank.activeSelf)
        {
            Host.Frame(Step);
            string tick = ui.countdown.FirstOrDefault(c => c.activeSelf)?.name;
            if (tick != shown) Say("Countdown", $"{shown = tick}; {Sound()}");
        }

        RCC_CarControllerV3 car = game.driveVehicals[0].driver;
        car.speed = 100f;
        Transform[] route = Host.Find("Route").transform.Cast<Transform>().ToArray();
        RankOfVehical player = car.GetComponent<RankOfVehical>();
        int lap = player.currentLap;
        // The cap of 10000 frames, 200 seconds at 0.02, ends the loop even if the game-over popup
        // never opens.
        for (int next = 0, frame = 0; !ui.gameoverPopupUI.main.activeSelf && frame < 10000; frame++)
        {
            car.transform.LookAt(route[next].position);
            Host.Frame(Step);
            // Within 1 unit of a corner the car aims at the next one, wrapping from the fourth
            // back to the first.
            if (Vector3.Distance(car.transform.position, route[next].position) < 1f) next = (next + 1) % route.Length;
            // At 0.02 seconds a frame, this prints the ranking every 5 seconds.
            if (frame % 250 == 0) Say("Ranking", Ranking(ui));
            if (player.currentLap == lap) continue;
            lap = player.currentLap;
            Say("Lap line", $"lap text: {game.currentLapTime.text}; timer: {ui.timer.timeText.text}; best: {game.playerBestTime.text}; arrow at: {game.wwiControllerScript.arrow.GetComponent<ArrowAnim>().location.name}");
        }

        GameoverPopupUI over = ui.gameoverPopupUI;
        for (int i = 0; i < over.drivers.Length; i++)
            Say("Results", $"{over.rankNos[i].text}. {over.drivers[i].text} ({over.vehicals[i].text}) best lap {over.bestLapTime[i].text}, total {over.totalTime[i].text}");
        Say("Results", $"cash: {playerPrefs.getTotalCash()}; unlocked levels: {playerPrefs.getMaxUnlockedLvl()}; engine on: {car.engineRunning}; timer shown: {ui.timer.gameObject.activeSelf}; {Sound()}");

        game.homeBtnClick();
        Host.Run(2 * Step, Step);
        // Going home rebuilds the menu scene, so the SharedContent found earlier is no longer the
        // live one.
        shared = Host.Find<SharedContent>();
        Say("Main menu", $"open: {Open("Canvas")}; coins: {shared.coins.text}; {Sound()}");
        shared.mainMenu.openModeSelection();
        // Choosing a difficulty opens the level selection, which shows what the race result
        // unlocked.
        shared.gameModes.selectGameDifficulty(0);
        Host.Frame(Step);
        Say("Level selection", Levels(shared.levelselection));
    }
}
