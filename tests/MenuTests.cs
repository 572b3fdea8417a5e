/*
 * Drives the menu scenes through Host as a player would: each test loads a scene with Load, Menu
 * or SceneManager, calls the public methods the buttons call, advances time with Host.Frame or
 * Host.Run, then checks which panels are active, what PlayerPrefs holds, which sprites are shown
 * and what Host recorded of quits and opened links. The scene manager finishes a load only at the
 * end of a frame, so a test calls Frame before it looks up objects of a freshly loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void Splash_WipesPrefsThenLoadsNextSceneAfterScaledDelay()
    {
        // Cash is saved before the splash loads, so reading 0 afterwards shows the splash wiped
        // the saved values.
        playerPrefs.incTotalCash(10);
        Load("Splash");
        Assert.Equal(0, playerPrefs.getTotalCash());
        // At timeScale 0 the two seconds add nothing to the splash's wait, so a full scaled second
        // is still needed: SharedContent is still absent after 0.9 s and present at 1.0 s.
        Time.timeScale = 0f;
        Host.Run(2f);
        Time.timeScale = 1f;
        Host.Run(0.9f);
        Assert.Null(Host.Find<SharedContent>());
        Host.Run(0.1f);
        Assert.NotNull(Host.Find<SharedContent>());
    }

    [Fact]
    public void MainMenu_OpensWithSavedCashAndMenuMusic()
    {
        // The saved 120 must reach the coin text when the menu opens, shown as the plain number
        // "120".
        playerPrefs.incTotalCash(120);
        SharedContent menu = Menu();
        Assert.True(menu.mainMenu.gameObject.activeSelf);
        Assert.Equal("120", menu.coins.text);
        Assert.True(Music.isPlaying);
        Assert.Equal("MenuMusic", Music.clip.name);
    }

    [Fact]
    public void MainMenu_ClearPlayerPrefsWipesSavedData()
    {
        playerPrefs.incTotalCash(120);
        SceneManager.LoadScene("MainMenu");
        // This frame completes the load; without it Find would not see the MainMenuController.
        Host.Frame();
        Host.Find<MainMenuController>().clearPlayerPrefs = true;
        // The flag is only read on a frame, so a second frame has to pass before the saved cash is
        // checked.
        Host.Frame();
        Assert.Equal(0, playerPrefs.getTotalCash());
    }

    [Fact]
    public void MenuNavigation_OpensTheRightPanelAndClosesTheCurrent()
    {
        SharedContent menu = Menu();
        GameModesController modes = menu.gameModes;
        menu.mainMenu.openModeSelection();
        // The panel switch is checked only after a frame has passed.
        Host.Frame();
        Assert.True(modes.gameObject.activeSelf);
        Assert.False(menu.mainMenu.gameObject.activeSelf);
        // Before any mode is chosen the vehicle panel stays closed; after selectGameMode(0) the
        // same call opens it and closes the mode panel.
        modes.openVehicalSelections();
        Assert.False(menu.vehicalSelection.gameObject.activeSelf);
        modes.selectGameMode(0);
        modes.openVehicalSelections();
        Assert.True(menu.vehicalSelection.gameObject.activeSelf);
        Assert.False(modes.gameObject.activeSelf);
        menu.vehicalSelection.gameObject.SetActive(false);
        menu.levelselection.gameObject.SetActive(true);
        // Back from level selection returns to the mode panel, so the test first puts level
        // selection on screen by hand.
        menu.levelselection.BtnBack();
        Assert.True(modes.gameObject.activeSelf);
        Assert.False(menu.levelselection.gameObject.activeSelf);
        modes.openMainMenu();
        Assert.True(menu.mainMenu.gameObject.activeSelf);
        Assert.False(modes.gameObject.activeSelf);
        menu.mainMenu.openVehicalSelection();
        Assert.True(menu.vehicalSelection.gameObject.activeSelf);
        Assert.False(menu.mainMenu.gameObject.activeSelf);
    }

    [Fact]
    public void ModeAndDifficulty_HighlightTheModeThenSaveDifficultyAndOpenLevels()
    {
        SharedContent menu = Menu();
        GameModesController modes = menu.gameModes;
        menu.mainMenu.openModeSelection();
        Host.Frame();
        // Selecting a mode gives its image the selected sprite and returns the other image to its
        // plain sprite, here named FreeMode or ChallengeMode.
        modes.selectGameMode(1);
        Assert.Same(modes.chellangeModeSpriteSelected, modes.chellangeModeImg.sprite);
        Assert.Equal("FreeMode", modes.freeModeImg.sprite.name);
        modes.selectGameMode(0);
        Assert.Same(modes.freeModeSpriteSelected, modes.freeModeImg.sprite);
        Assert.Equal("ChallengeMode", modes.chellangeModeImg.sprite.name);
        // The chosen difficulty is saved where getSelectedMode reads it, and the level panel
        // replaces the mode panel.
        modes.selectGameDifficulty(2);
        Assert.Equal(2, playerPrefs.getSelectedMode());
        Assert.True(menu.levelselection.gameObject.activeSelf);
        Assert.False(modes.gameObject.activeSelf);
    }

    [Fact]
    public void LevelSelection_UnlocksSavedLevelsAndLoadsTheRace()
    {
        SharedContent menu = Menu();
        // Values are saved before the level panel is activated, so its enable reads level 1 as
        // unlocked and 40 coins.
        playerPrefs.incMaxUnlockedLvl(1);
        playerPrefs.incTotalCash(40);
        menu.levelselection.gameObject.SetActive(true);
        GameObject[] levels = menu.levelselection.Levels;
        Assert.True(levels[1].GetComponent<Button>().interactable);
        // An unlocked level's button is interactable with its second child hidden; level 2, beyond
        // the saved maximum, shows the reverse.
        Assert.False(levels[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(levels[2].GetComponent<Button>().interactable);
        Assert.True(levels[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("40", menu.coins.text);
        menu.levelselection.LevelClicked(1);
        Assert.Equal(1, SessionManager.currentLevel);
        Assert.True(menu.loadingScreen.activeSelf);
        // The race scene's GameManager is checked two frames after the click, by which time level
        // 1's object is active.
        Host.Frame();
        Host.Frame();
        Assert.True(Host.Find<GameManager>().levelsManagerScript.levelsInfo[1].gameObject.activeSelf);
    }

    [Fact]
    public void Tutorial_OpensAndCloses()
    {
        MainMenuController menu = Menu().mainMenu;
        menu.openTuttorialPanel();
        Assert.True(menu.tuttorialPanel.activeSelf);
        menu.closeTuttorialPanel();
        Assert.False(menu.tuttorialPanel.activeSelf);
    }

    [Fact]
    public void Settings_ShowSavedStateAndTogglesFlipValuesAndIcons()
    {
        // Only Music is saved, as 0, so the icons open as music off and sound on.
        PlayerPrefs.SetInt("Music", 0);
        Menu();
        SettingExitController settings = Host.Find<SettingExitController>();
        Image music = settings.musicImg.GetComponent<Image>(), sound = settings.soundImg.GetComponent<Image>();
        Assert.Same(settings.musicOff, music.overrideSprite);
        Assert.Same(settings.soundOn, sound.overrideSprite);
        settings.openSettings();
        Assert.True(settings.settingPanel.activeSelf);
        settings.musicBtnClick();
        // Each read passes a default opposite to the expected value, so a missing key would fail
        // the assertion rather than pass by chance.
        Assert.Equal(1, PlayerPrefs.GetInt("Music", 0));
        Assert.Same(settings.musicOn, music.overrideSprite);
        settings.musicBtnClick();
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Assert.Same(settings.musicOff, music.overrideSprite);
        // The two keys use opposite meanings: Music 1 means on, while sound 1 means off, pausing
        // the AudioListener and showing soundOff.
        settings.soundBtnClick();
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
        Assert.Same(settings.soundOff, sound.overrideSprite);
        settings.soundBtnClick();
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.Same(settings.soundOn, sound.overrideSprite);
        settings.closeSettings();
        Assert.False(settings.settingPanel.activeSelf);
    }

    [Fact]
    public void Exit_EscapeOpensOkQuitsCancelCloses()
    {
        SharedContent menu = Menu();
        SettingExitController settings = Host.Find<SettingExitController>();
        // The key counts only in the frame it is pressed, so one frame is run before the exit
        // dialog is checked.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(menu.exit.activeSelf);
        settings.exitCancel();
        Assert.False(menu.exit.activeSelf);
        Assert.False(Host.Quitted);
        settings.openExit();
        settings.exitOk();
        Assert.False(menu.exit.activeSelf);
        Assert.True(Host.Quitted);
        // Quitted is reset so that SharedContent.Quit is shown to quit on its own.
        Host.Quitted = false;
        menu.Quit();
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void DialogsAndLinks_OpenCloseAndOpenOnlyKnownLinks()
    {
        SharedContent menu = Menu();
        menu.Open_Dialogue(menu.rateUsDialogue);
        Assert.True(menu.rateUsDialogue.activeSelf);
        menu.Close_Dialogue(menu.rateUsDialogue);
        Assert.False(menu.rateUsDialogue.activeSelf);
        menu.Open_Link("rateUs");
        menu.Open_Link("moreApps");
        // "share" opens nothing, so the recorded URLs are exactly the rate-us link then the
        // more-apps link, compared in that order.
        menu.Open_Link("share");
        Assert.Equal(new[] { menu.rateUSLink, menu.moreAppsLinks }, Host.OpenedUrls);
    }

    [Fact]
    public void MixerToggles_SwitchLevelsAndButtonSprites()
    {
        SharedContent menu = Menu();
        Image music = menu.musicBTN.GetComponent<Image>(), sound = menu.soundBTN.GetComponent<Image>();
        // Each call flips its group, so the first pair turns both off and the second turns them
        // back on.
        menu.Music_Fx_Off();
        menu.Sound_Fx_On_Off();
        menu.audioMixer.GetFloat("vM", out float vM);
        menu.audioMixer.GetFloat("vFX", out float vFX);
        // Off drops both mixer levels to -88; on restores different levels per group, -8 for vM
        // and 2 for vFX, with the on sprite.
        Assert.Equal((-88f, -88f), (vM, vFX));
        Assert.Same(menu.OffBTN, music.sprite);
        Assert.Same(menu.OffBTN, sound.sprite);
        menu.Music_Fx_Off();
        menu.Sound_Fx_On_Off();
        menu.audioMixer.GetFloat("vM", out vM);
        menu.audioMixer.GetFloat("vFX", out vFX);
        Assert.Equal((-8f, 2f), (vM, vFX));
        Assert.Same(menu.OnBTN, music.sprite);
        Assert.Same(menu.OnBTN, sound.sprite);
    }
}
