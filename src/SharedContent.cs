/*
 * The central hub that holds references to the menu screens and dialogs, so other controllers move
 * between screens through it. Start shows the main menu, and Update opens the exit panel on
 * Escape. Close_Dialogue, Open_Dialogue and Open_Link play a click sound before acting; Quit does
 * not. The two mixer toggles read an exposed mixer parameter, flip it between a fixed on level and
 * -88, and set the button sprite to match.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SharedContent : MonoBehaviour
{
    public Text coins;
    [Header("GamePlay UI")]
    public GameplayUI gameplayUI;
    public GameManager gameManager;
    public AudioMixer audioMixer;
    [Header("Exit Panel")]
    public GameObject exit;
    public GameModesController gameModes;
    public GameObject loadingScreen;
    public MainMenuController mainMenu;
    public Sprite OffBTN;
    public Sprite OnBTN;
    public string rateUSLink;
    public GameObject rateUsDialogue;
    public GameObject settingsDialogue;
    public Button soundBTN;
    public Button musicBTN;
    public TrackSelectionController trackSelection;
    public LevelSelection levelselection;
    public VehicalSelectionController vehicalSelection;
    public string moreAppsLinks;

    public void Close_Dialogue(GameObject gb)
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        gb.SetActive(false);
    }

    public void Music_Fx_Off()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        // If "vM" is not an exposed mixer parameter, GetFloat returns false and volume is 0, so
        // neither branch runs.
        this.audioMixer.GetFloat("vM", out float volume);
        // The cast to int truncates toward zero, so a level such as -8.4 still counts as on. Any
        // level other than -8 or -88 leaves both the mixer and the sprite unchanged.
        if ((int)volume == -8)
        {
            this.audioMixer.SetFloat("vM", -88f);
            this.musicBTN.GetComponent<Image>().sprite = this.OffBTN;
        }
        else if ((int)volume == -88)
        {
            this.audioMixer.SetFloat("vM", -8f);
            this.musicBTN.GetComponent<Image>().sprite = this.OnBTN;
        }
    }

    public void Open_Dialogue(GameObject gb)
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        gb.SetActive(true);
    }

    public void Open_Link(string link)
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        // Only "rateUs" and "moreApps" open a link; any other string does nothing after the click
        // sound.
        if (link == "rateUs")
        {
            Application.OpenURL(this.rateUSLink);
        }
        else if (link == "moreApps")
        {
            Application.OpenURL(this.moreAppsLinks);
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Sound_Fx_On_Off()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        this.audioMixer.GetFloat("vFX", out float volume);
        // This uses the same scheme as Music_Fx_Off, with 2 as the on level. "vFX" must start at 2
        // or -88 for the toggle to respond.
        if ((int)volume == 2)
        {
            this.audioMixer.SetFloat("vFX", -88f);
            this.soundBTN.GetComponent<Image>().sprite = this.OffBTN;
        }
        else if ((int)volume == -88)
        {
            this.audioMixer.SetFloat("vFX", 2f);
            this.soundBTN.GetComponent<Image>().sprite = this.OnBTN;
        }
    }

    private void Start()
    {
        this.mainMenu.gameObject.SetActive(true);
    }

    public void updateCoins()
    {
        // Reads the saved total from playerPrefs on every call. MainMenuController calls this from
        // OnEnable, so the label is current whenever the menu reappears.
        this.coins.text = playerPrefs.getTotalCash().ToString();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the exit panel; closing it or quitting is left to the panel's own
            // buttons.
            this.exit.SetActive(true);
        }
    }
}
