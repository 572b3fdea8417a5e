/*
 * Level menu: enables buttons up to the highest unlocked level, refreshes the coin display, stores
 * the chosen level in SessionManager and loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
	
	public SharedContent sharedcontent; 
	public GameObject[] Levels;

	void Awake()
	{
        // For each unlocked level it hides child 1 and makes the button clickable; Levels needs at
        // least getMaxUnlockedLvl entries.
        for (int i = 0; i < playerPrefs.getMaxUnlockedLvl(); i++)
        {
            Levels[i].transform.GetChild(1).gameObject.SetActive(false);
            Levels[i].GetComponent<Button>().interactable = true;
        }

	}
	
	public void UnlockLevel () {
		
	}

	void OnEnable()
	{
        sharedcontent.updateCoins();
	}

	public void LevelClicked(int LevelNo)
	{
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        SessionManager.currentLevel = LevelNo;
        // Turning the loading screen off and then on runs OnEnable on its components again, even
        // if it was already active.
        sharedcontent.loadingScreen.SetActive(false);
		sharedcontent.loadingScreen.SetActive (true);
		SceneManager.LoadScene ("Gameplay");
	}

    public void BtnBack()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.BTNClickSFX);
        sharedcontent.gameModes.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
