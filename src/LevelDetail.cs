/*
 * Holds per-level settings such as a time limit in seconds, bus start and destination, optional
 * start and end cut scenes, and speed limits. On enable it raises static events asking listeners
 * to set up traffic signals or a game over on traffic collision.
 */
using UnityEngine;
public class LevelDetail : MonoBehaviour {

	public string description;
	[Tooltip ("Time must be in seconds")]
	public float  time;
    [Tooltip ("When bus collide with traffic, game will over")]
    public bool gameoverWithTraffic;
    public Transform busStartPos;
    public Transform destination;

    [Header("Level Start Cut Scene")]
    public bool haveLvlStartCutScene;
    public float lvlStartCutSceneTime;
    public GameObject lvlStartCutScene;
    [Header("Level Complete Cut Scene")]
    public bool haveLvlEndCutScene;
    public float lvlEndCutSceneTime;
    public GameObject lvlEndCutScene;
    public int locationGMIndex = -1;

    [Space(10)]
    public bool trafficSignals=true;
    public float maxSpeed = 50;
    public float happySpeedLimit = 45;
    void Start () {
		
	}

	public delegate void TrafficSignalEve();
	/// <summary>
	/// These events are static, so all LevelDetail instances share the same listeners, and each
	/// enable raises them again.
	/// </summary>
	public static event TrafficSignalEve onTrafficSignalEve;

    public delegate void TrafficGameover();
    public static event TrafficGameover onTrafficGameover;
    void OnEnable ()
	{
        // The null checks skip the call when nothing has subscribed.
        if (trafficSignals && onTrafficSignalEve!=null)//if there is need to make traffic signals
        {
            onTrafficSignalEve();
        }

        if(gameoverWithTraffic && onTrafficGameover != null)
        {
            onTrafficGameover();
        }
    }
}
