/*
 * Runs the settings and exit panels plus two toggles saved in PlayerPrefs. The music toggle stores
 * 1 for on under "Music" and only swaps its icon. The sound toggle stores 1 for muted under
 * kKEYISSOUNDMUTE and also pauses or resumes AudioListener. Start restores the icons from the
 * saved values but does not set AudioListener.pause again. Icons are set through overrideSprite,
 * which takes priority over the Image's own sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingExitController : MonoBehaviour
{
    public GameObject exitPanel;
    public GameObject musicImg;
    public Sprite musicOff;
    public Sprite musicOn;
    public GameObject settingPanel;
    public GameObject soundImg;
    public Sprite soundOff;
    public Sprite soundOn;

    public void closeSettings()
    {
        this.settingPanel.SetActive(false);
    }

    public void exitCancel()
    {
        this.exitPanel.SetActive(false);
    }

    public void exitOk()
    {
        this.exitPanel.SetActive(false);
        Application.Quit();
    }

    public void musicBtnClick()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            this.musicImg.GetComponent<Image>().overrideSprite = this.musicOff;
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            this.musicImg.GetComponent<Image>().overrideSprite = this.musicOn;
            PlayerPrefs.SetInt("Music", 1);
        }
    }

    public void openExit()
    {
        this.exitPanel.SetActive(true);
    }

    public void openSettings()
    {
        this.settingPanel.SetActive(true);
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            // Only the off state is applied here. When music is on, the image keeps the sprite it
            // was set up with.
            this.musicImg.GetComponent<Image>().overrideSprite = this.musicOff;
        }
        // The sound key uses the reverse encoding, 0 for on and 1 for off, and defaults to on.
        if (PlayerPrefs.GetInt(Constants.kKEYISSOUNDMUTE, 0) == 0)
        {
            // This mirrors the music case: only the on icon is set, so a saved mute leaves the
            // set-up sprite in place.
            this.soundImg.GetComponent<Image>().overrideSprite = this.soundOn;
        }
    }

    public void soundBtnClick()
    {
        if (PlayerPrefs.GetInt(Constants.kKEYISSOUNDMUTE, 0) == 0)
        {
            // AudioListener.pause pauses all audio heard through the listener, not just effects,
            // until it is set false again.
            AudioListener.pause = true;
            this.soundImg.GetComponent<Image>().overrideSprite = this.soundOff;
            PlayerPrefs.SetInt(Constants.kKEYISSOUNDMUTE, 1);
        }
        else
        {
            AudioListener.pause = false;
            this.soundImg.GetComponent<Image>().overrideSprite = this.soundOn;
            PlayerPrefs.SetInt(Constants.kKEYISSOUNDMUTE, 0);
        }
    }
}
