/*
 * Draws a smoothed frame time and frame rate as a yellow on-screen label that stays across scene
 * loads.
 */
using UnityEngine;

public class FPS_Test_ : MonoBehaviour {

	void Start()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Update()
	{
		// Exponential moving average: each frame moves 10% of the way toward the latest frame
		// time, e.g. 0.020 with a 0.010 frame becomes 0.019.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(400, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// Integer division: at 1080 pixels high the font is 2160/50 = 43, about 4% of the screen
		// height.
		style.fontSize = h * 2 / 50;
		style.normal.textColor = new Color(1f, 1f, 0.5f, 1f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}

	private float deltaTime;
}
