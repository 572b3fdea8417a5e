/*
 * The main menu screen. On enable it refreshes the coin label through sharedContent. On Start it
 * can wipe all PlayerPrefs and then starts the menu music. Its buttons either toggle the tutorial
 * panel or hide this menu and show the mode or vehicle screen.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{

    public SharedContent sharedContent;
    public GameObject tuttorialPanel;

    [Header("For Testing")]
    public bool clearPlayerPrefs;

    public float watchVideoReward = 100f;

    public void openModeSelection()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        this.sharedContent.gameModes.gameObject.SetActive(true);
        base.gameObject.SetActive(false);
    }

    public void RewardedVideo()
    {
    }

    public void openTuttorialPanel()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        this.tuttorialPanel.SetActive(true);
    }

    public void closeTuttorialPanel()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        this.tuttorialPanel.SetActive(false);
    }

    public void wathcVideo()
    {
    }

    private void OnEnable()
    {
        this.sharedContent.updateCoins();
    }

    private void Start()
    {
        // This inspector switch deletes every saved key each time this component starts, including
        // the Music and sound-mute keys that SettingExitController reads.
        if (this.clearPlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
        }

        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.MMMUSIC);
    }

    public void openVehicalSelection()
    {
        // Unlike the other navigation methods here, this one plays no click sound.
        this.sharedContent.vehicalSelection.gameObject.SetActive(true);
        base.gameObject.SetActive(false);
    }
}
