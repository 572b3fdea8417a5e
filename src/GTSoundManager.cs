/*
 * Plays looping background music and one-shot sound effects through two AudioSources, skipping
 * playback when the mute flags saved in PlayerPrefs are set. The first instance is kept across
 * scene loads, and any later copy destroys itself in Awake. Music uses the inspector-assigned
 * source, while effects use the AudioSource fetched from this GameObject in Start, so effect calls
 * need Start to have run first.
 */
using UnityEngine;

public class GTSoundManager : MonoBehaviour {
	public static GTSoundManager instance_;
	public AudioSource _audioSource;
	AudioSource audioSource_Sounds;
	public AudioClip MMMusic;
	public AudioClip GPMusic;	

	public AudioClip BTNClickSFX;
	public AudioClip GameOverSFX;
	public AudioClip GameCmpltSFX;
	public AudioClip PurchaseSFX;
	public AudioClip[] CountDownSFX;
	/// <summary>
	/// Index of the next countdown clip, wrapped back to 0 after the last one.
	/// </summary>
	int _countdownIndex;
	public void Awake(){
		if (instance_ == null) {
			DontDestroyOnLoad (this.gameObject);
			instance_ = this;
		} else if (instance_ != this) {
			// A copy arriving with a newly loaded scene removes its own GameObject, leaving the
			// first instance in charge.
			Destroy (this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		
		audioSource_Sounds = GetComponent<AudioSource> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public enum SoundName{
		MMMUSIC,
		GPMusic,
		BTNClickSFX,
		GameOverSFX,		
		GameCmpltSFX,
		PurchaseSFX,
		CountDownSFX
	}

	public void PlayMusic (SoundName name){
		
		switch (name) {
		case SoundName.MMMUSIC:
			_audioSource.clip = MMMusic;
			_audioSource.loop = true;
			// The mute flag defaults to 0, so music plays unless a nonzero value has been saved.
			if (PlayerPrefs.GetInt (Constants.kKEYISMUSICMUTE, 0) == 0) {
				_audioSource.Play ();
			}	
			break;
		case SoundName.GPMusic:
			_audioSource.clip = GPMusic;
			_audioSource.loop = true;
			if (PlayerPrefs.GetInt (Constants.kKEYISMUSICMUTE, 0) == 0) {
				_audioSource.Play ();
			}	
			break;
		case SoundName.BTNClickSFX:
			audioSource_Sounds.clip = BTNClickSFX;
			audioSource_Sounds.loop = false;
			if (PlayerPrefs.GetInt (Constants.kKEYISSOUNDMUTE, 0) == 0) {
				audioSource_Sounds.Play ();
			}			
			break;			
		case SoundName.PurchaseSFX:
			audioSource_Sounds.clip = PurchaseSFX;
			audioSource_Sounds.loop = false;
			if (PlayerPrefs.GetInt (Constants.kKEYISSOUNDMUTE, 0) == 0) {
				audioSource_Sounds.Play ();
			}			
			break;

		case SoundName.GameOverSFX:
			audioSource_Sounds.clip = GameOverSFX;
			audioSource_Sounds.loop = false;
			if (PlayerPrefs.GetInt (Constants.kKEYISSOUNDMUTE, 0) == 0) {
				audioSource_Sounds.Play ();
			}			
			break;
		case SoundName.GameCmpltSFX:
			audioSource_Sounds.clip = GameCmpltSFX;
			audioSource_Sounds.loop = false;
			if (PlayerPrefs.GetInt (Constants.kKEYISSOUNDMUTE, 0) == 0) {
				audioSource_Sounds.Play ();
			}			
			break;
		
		case SoundName.CountDownSFX:
			audioSource_Sounds.clip = CountDownSFX[_countdownIndex];
			// With 3 clips, successive calls play indexes 0, 1, 2, 0, and so on; the array needs
			// at least one clip.
			if(_countdownIndex+1 >= CountDownSFX.Length){
				_countdownIndex = 0;
			}else{
				_countdownIndex++;
			}
		
			audioSource_Sounds.loop = false;			
			if (PlayerPrefs.GetInt (Constants.kKEYISSOUNDMUTE, 0) == 0) {
				// If an effect is still playing, this tick is skipped, but the index has already
				// advanced.
				if (!audioSource_Sounds.isPlaying) {
					audioSource_Sounds.Play ();
				}			
			}
			break;

		}
	}	

	public void StopMusic(){
		_audioSource.Stop();
	}
	public void StopSound(){
		audioSource_Sounds.Stop ();
	}	
}
