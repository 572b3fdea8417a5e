using UnityEngine;

public class LevelManager : MonoBehaviour {

    public LevelInfo[] levelsInfo;

	// Use this for initialization
	void Start () {
        // Lap count is forced to 3 on every level load, overwriting any stored value.
        playerPrefs.setLaps (3);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
