// The engine's part: builds the game's scenes in code, with each script's fields set as the
// Inspector would, and registers them with the engine stand-in's Host.
using System.Collections.Generic;
using IxviDor;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Put on the floor only, and the car's ray mask is 1 &lt;&lt; 8 = 256, so ground rays hit
    /// nothing else.
    /// </summary>
    public const int FloorLayer = 8;

    public static void Register()
    {
        Host.Register("Splash", Splash);
        Host.Register("MainMenu", MainMenu);
        Host.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// SetParent with false keeps the values as local ones, so positions set afterwards are
    /// relative to the parent.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent, false);
        o.SetActive(active);
        return o;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text[] Texts(string name, int count, Transform parent)
    {
        Text[] texts = new Text[count];
        for (int i = 0; i < count; i++) texts[i] = Add<Text>(name + (i + 1), parent);
        return texts;
    }

    /// <summary>
    /// Trigger by default; only solid boxes, such as the floor, are passed false.
    /// </summary>
    static BoxCollider Box(string name, string tag, Vector3 position, Vector3 size, Transform parent = null, bool trigger = true)
    {
        BoxCollider box = Add<BoxCollider>(name, parent);
        box.transform.localPosition = position;
        box.gameObject.tag = tag;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void Splash()
    {
        Add<WelbeVel.SplashScreen>("Splash").nextScene = "MainMenu";
        Add<FPS_Test_>("FPS");
    }

    /// <summary>In both scenes; the copy made after the first one destroys itself.</summary>
    static void SoundManager()
    {
        GameObject o = Make("GTSoundManager");
        // The root AudioSource plays sound effects and the child "Music" source plays music;
        // Program reads each one apart.
        o.AddComponent<AudioSource>();
        GTSoundManager sound = o.AddComponent<GTSoundManager>();
        sound._audioSource = Add<AudioSource>("Music", o.transform);
        sound.MMMusic = new AudioClip("MenuMusic", 90f);
        sound.GPMusic = new AudioClip("RaceMusic", 90f);
        sound.BTNClickSFX = new AudioClip("Click", 0.2f);
        sound.GameOverSFX = new AudioClip("GameOver", 2f);
        sound.GameCmpltSFX = new AudioClip("Complete", 2f);
        sound.PurchaseSFX = new AudioClip("Purchase", 1f);
        sound.CountDownSFX = new[] { new AudioClip("Beep1", 0.5f), new AudioClip("Beep2", 0.5f), new AudioClip("Beep3", 0.5f) };
    }

    static void MainMenu()
    {
        SoundManager();
        Transform canvas = Make("Canvas").transform;
        SharedContent shared = Add<SharedContent>("SharedContent");
        shared.coins = Add<Text>("Coins", canvas);
        // Starting levels of the mixer; switching off and back on must return to these, -8 and 2.
        shared.audioMixer = new AudioMixer(("vM", -8f), ("vFX", 2f));
        shared.OnBTN = new Sprite("On");
        shared.OffBTN = new Sprite("Off");
        shared.musicBTN = Add<Button>("MusicButton", canvas);
        shared.musicBTN.gameObject.AddComponent<Image>();
        shared.soundBTN = Add<Button>("SoundButton", canvas);
        shared.soundBTN.gameObject.AddComponent<Image>();
        shared.rateUSLink = "market://details?id=com.example.racing";
        shared.moreAppsLinks = "market://search?q=pub:Example";

        shared.mainMenu = Add<MainMenuController>("MainMenu", canvas, false);
        shared.mainMenu.sharedContent = shared;
        shared.mainMenu.tuttorialPanel = Make("Tutorial", canvas, false);

        GameModesController modes = shared.gameModes = Add<GameModesController>("GameModes", canvas, false);
        modes.sharedContent = shared;
        modes.freeModeImg = Add<Image>("FreeMode", modes.transform);
        modes.freeModeImg.sprite = new Sprite("FreeMode");
        modes.freeModeSpriteSelected = new Sprite("FreeModeSelected");
        modes.chellangeModeImg = Add<Image>("ChallengeMode", modes.transform);
        modes.chellangeModeImg.sprite = new Sprite("ChallengeMode");
        modes.chellangeModeSpriteSelected = new Sprite("ChallengeModeSelected");

        shared.vehicalSelection = Add<VehicalSelectionController>("VehicalSelection", canvas, false);
        shared.trackSelection = Add<TrackSelectionController>("TrackSelection", canvas, false);
        LevelSelection levels = shared.levelselection = Add<LevelSelection>("LevelSelection", canvas, false);
        levels.sharedcontent = shared;
        levels.Levels = new GameObject[3];
        for (int i = 0; i < levels.Levels.Length; i++)
        {
            Button button = Add<Button>("Level" + (i + 1), levels.transform);
            // Every level starts locked; LevelSelection opens the ones the saved progress allows.
            button.interactable = false;
            Add<Text>("Label", button.transform).text = "Level " + (i + 1);
            // Label is child 0 and Lock child 1; the tests look the lock up by that index, so keep
            // this order.
            Make("Lock", button.transform);
            levels.Levels[i] = button.gameObject;
        }
        shared.loadingScreen = Make("Loading", canvas, false);
        shared.exit = Make("Exit", canvas, false);
        shared.settingsDialogue = Make("Settings", canvas, false);
        shared.rateUsDialogue = Make("RateUs", canvas, false);

        SettingExitController settings = Add<SettingExitController>("SettingExit");
        settings.exitPanel = shared.exit;
        settings.settingPanel = shared.settingsDialogue;
        settings.musicImg = Add<Image>("MusicIcon", shared.settingsDialogue.transform).gameObject;
        settings.soundImg = Add<Image>("SoundIcon", shared.settingsDialogue.transform).gameObject;
        settings.musicOn = new Sprite("MusicOn");
        settings.musicOff = new Sprite("MusicOff");
        settings.soundOn = new Sprite("SoundOn");
        settings.soundOff = new Sprite("SoundOff");
    }

    /// <summary>
    /// A rectangular circuit driven anticlockwise from above: up the left side from the lap line
    /// at z 0, with a checkpoint and a wrong-way gate on each side.
    /// </summary>
    static readonly Vector3[] corners = { new Vector3(0f, 0.5f, 50f), new Vector3(60f, 0.5f, 50f), new Vector3(60f, 0.5f, -50f), new Vector3(0f, 0.5f, -50f) };

    static void GamePlay()
    {
        SoundManager();
        Transform hud = Make("HUD").transform;
        GameManager game = Add<GameManager>("GameManager");
        game.computerNames = new ComputerNames { name = new[] { "Alex", "Sam", "Kim", "Ravi" } };
        game.computer_Player_Names = new List<string>();
        game.playerBestTime = Add<Text>("BestTime", hud);
        game.currentLapTime = Add<Text>("LapText", hud);

        UIManager ui = game.uIManagerScript = Add<UIManager>("UIManager");
        ui.timer = Add<FTimer>("Timer", hud);
        ui.timer.timeText = ui.timer.gameObject.AddComponent<Text>();
        ui.topbar = Make("Topbar", hud, false);
        ui.pausePanel = Make("PausePanel", hud, false);
        ui.loadingScreen = Make("Loading", hud, false);
        // Ordered 3, 2, 1, GO; Program reports the first active one as the current tick.
        ui.countdown = new[] { Make("3", hud, false), Make("2", hud, false), Make("1", hud, false), Make("GO", hud, false) };
        ui.rankUI = new RankUI { rank = Make("Ranking", hud, false), rankDetails = new RankDetail[4] };
        for (int i = 0; i < ui.rankUI.rankDetails.Length; i++)
        {
            GameObject row = Make("Rank" + (i + 1), ui.rankUI.rank.transform);
            ui.rankUI.rankDetails[i] = new RankDetail { mainObj = row, no = Add<Text>("No", row.transform), name = Add<Text>("Name", row.transform) };
        }
        Transform popup = Make("StartingPopup", hud, false).transform;
        // Three rows for each popup, one for the player's car and two for a level's opponents.
        ui.startingPopupUI = new StartingPopupUI { main = popup.gameObject, rankNos = Texts("No", 3, popup), drivers = Texts("Driver", 3, popup), vehicals = Texts("Vehical", 3, popup) };
        Transform over = Make("GameoverPopup", hud, false).transform;
        ui.gameoverPopupUI = new GameoverPopupUI
        {
            main = over.gameObject, rankNos = Texts("No", 3, over), drivers = Texts("Driver", 3, over), vehicals = Texts("Vehical", 3, over),
            bestLapTime = Texts("BestLap", 3, over), totalTime = Texts("Total", 3, over)
        };

        // Centred at x 30 to cover the circuit's x 0 to 60, with its top at y 0; solid so the
        // car's ground ray hits it.
        Box("Floor", Constants.TAG_FLOOR, new Vector3(30f, -0.5f, 0f), new Vector3(200f, 1f, 200f), null, false).gameObject.layer = FloorLayer;
        // Spans x -6 to 6 and z -0.5 to 0.5 across the left side; the player starts at z 5, just
        // past it.
        Box("LapLine", Constants.TAG_LAP, new Vector3(0f, 1f, 0f), new Vector3(12f, 4f, 1f));
        Transform route = Make("Route").transform;
        RankCalculatorController ranking = game.rankCalculatorControllerScript = Add<RankCalculatorController>("RankCalculator");
        ranking.checkpointsParent = Make("Checkpoints");
        WWI_Controller wwi = game.wwiControllerScript = Add<WWI_Controller>("WWI_Controller");
        wwi.points = new WWI_Point[corners.Length];
        for (int i = 0; i < corners.Length; i++)
        {
            Make("Corner" + (i + 1), route).transform.localPosition = corners[i];
            // Side i runs from the previous corner to corner i, wrapping for i 0: that side goes
            // from z -50 up to z 50 along x 0.
            Vector3 from = corners[(i + corners.Length - 1) % corners.Length], along = corners[i] - from;
            // A side along z gets a box 12 wide in x; a side along x gets one 12 wide in z, so
            // each box spans the road.
            Vector3 dir = along * (1f / along.magnitude), side = along.x == 0f ? new Vector3(12f, 4f, 1f) : new Vector3(1f, 4f, 12f);
            // At 85% of a side: on the left side, z = -50 + 0.85 * 100 = 35.
            Box("Checkpoint" + (i + 1), Constants.TAG_CHECKPOINT, from + along * 0.85f, side, ranking.checkpointsParent.transform);
            // The gate pair sits about 70% along a side, 2 units either way; on the left side, z
            // 18 for "in" and z 22 for "out".
            BoxCollider inBox = Box("GateIn" + (i + 1), Constants.TAG_WWI_IN, from + along * 0.7f - dir * 2f, side);
            BoxCollider outBox = Box("GateOut" + (i + 1), Constants.TAG_WWI_OUT, from + along * 0.7f + dir * 2f, side);
            wwi.points[i] = new WWI_Point { inBox = inBox, outBox = outBox, inSide = inBox.gameObject, outSide = outBox.gameObject };
        }

        LevelManager levels = game.levelsManagerScript = Add<LevelManager>("LevelManager");
        levels.levelsInfo = new LevelInfo[3];
        for (int i = 0; i < levels.levelsInfo.Length; i++)
        {
            LevelInfo level = levels.levelsInfo[i] = Add<LevelInfo>("Level" + (i + 1), null, false);
            level.track = Make("Track" + (i + 1), level.transform, false);
            level.speedInc = new[] { 0f, 3f, 6f };
            level.oppVehInfos = new OppVehInfo[2];
            for (int j = 0; j < level.oppVehInfos.Length; j++)
            {
                SWS.splineMove path = Add<SWS.splineMove>("Opponent" + (j + 1), level.transform);
                // Opponents start at local x -2 and 2, z 3, beside the player's start and past the
                // lap line.
                path.transform.localPosition = new Vector3(j * 4f - 2f, 0.5f, 3f);
                path.waypoints = new Transform[corners.Length];
                // Opponents follow the same corner markers as Program, so all cars drive one
                // circuit.
                for (int k = 0; k < corners.Length; k++) path.waypoints[k] = route.GetChild(k);
                Box("Driver", "Untagged", Vector3.zero, new Vector3(2f, 1f, 4f), path.transform, false).gameObject.AddComponent<RankOfVehical>();
                level.oppVehInfos[j] = new OppVehInfo { vehical = path, speed = 14f + j, model = j == 0 ? "Pickup" : "Van" };
            }
        }

        RCC_CarControllerV3 car = Add<RCC_CarControllerV3>("PlayerCar", null, false);
        car.transform.localPosition = new Vector3(0f, 0.5f, 5f);
        car.gameObject.AddComponent<RankOfVehical>().isUser = true;
        BoxCollider body = car.gameObject.AddComponent<BoxCollider>();
        body.size = new Vector3(2f, 1f, 4f);
        VehicalFunctionality functionality = car.gameObject.AddComponent<VehicalFunctionality>();
        functionality.raycastCollideLayer = 1 << FloorLayer;
        // WWI_Vehical compares the arrow's local heading with the car's, so the arrow does not turn
        // with the car: it stands in the world's frame, above the start.
        functionality.arrow = Add<ArrowAnim>("Arrow");
        // This is above the player's start at (0, 0.5, 5).
        functionality.arrow.transform.localPosition = new Vector3(0f, 2.5f, 5f);
        car.gameObject.AddComponent<WWI_Vehical>().wwiControllerScript = wwi;
        car.gameObject.AddComponent<VehicalSpeedMonitor>();
        ManualWheelRotation wheel = Add<ManualWheelRotation>("Wheel", car.transform);
        wheel.car = car;
        wheel.particals = Make("TireParticles", wheel.transform);
        wheel.particals.AddComponent<ParticleSystem>();
        game.driveVehicals = new[] { new UserDriverInfo { driver = car, model = "Coupe" } };
    }
}
