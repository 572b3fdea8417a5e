/*
 * Runs the mode-choice screen. Each mode button records its choice in SessionManager.currentLevel
 * and sets isModeSelected. It then puts both mode images back to their normal sprites and gives
 * the chosen one its selected sprite. Start reads the normal sprites from the images, so it must
 * run before any selection. The navigation methods hide this object and show another screen held
 * by sharedContent. openVehicalSelections does nothing until a mode has been picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModesController : MonoBehaviour
{
    public Image chellangeModeImg;
    public Sprite chellangeModeSpriteSelected;
    private Sprite chellangeModeSpriteNormal;
    public Image freeModeImg;
    public Sprite freeModeSpriteSelected;
    private Sprite freeModeSpriteNormal;
    /// <summary>
    /// This flag gates openVehicalSelections. selectGameMode sets it true and nothing here sets it
    /// back to false, so it stays true if the screen is shown again.
    /// </summary>
    private bool isModeSelected = false;
    public SharedContent sharedContent;

    public void openMainMenu()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        this.sharedContent.mainMenu.gameObject.SetActive(true);
        base.gameObject.SetActive(false);
    }

    public void openVehicalSelections()
    {
        if (this.isModeSelected)
        {
            this.sharedContent.vehicalSelection.gameObject.SetActive(true);
            base.gameObject.SetActive(false);
        }
    }

    private void resetModeImgs()
    {
        this.freeModeImg.sprite = this.freeModeSpriteNormal;
        this.chellangeModeImg.sprite = this.chellangeModeSpriteNormal;
    }

    public void selectGameDifficulty(int mode)
    {
        playerPrefs.setSelectedMode(mode);
        this.sharedContent.levelselection.gameObject.SetActive(true);
        base.gameObject.SetActive(false);
    }

    public void selectGameMode(int mode)
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        SessionManager.currentLevel = mode;
        this.isModeSelected = true;
        // Resetting both images first means only the latest choice looks selected. A mode other
        // than 0 or 1 leaves both images normal but still counts as a selection.
        this.resetModeImgs();
        switch (mode)
        {
        case 0:
            this.freeModeImg.sprite = this.freeModeSpriteSelected;
            break;

        case 1:
            this.chellangeModeImg.sprite = this.chellangeModeSpriteSelected;
            break;
        }
    }

    private void Start()
    {
        this.freeModeSpriteNormal = this.freeModeImg.sprite;
        this.chellangeModeSpriteNormal = this.chellangeModeImg.sprite;
    }
}
