using UnityEngine;
[System.Serializable]
public class OppVehInfo
{
    public SWS.splineMove vehical;
    public float speed;
    public string model;
}
public class LevelInfo : MonoBehaviour {
    public GameObject track;
    public OppVehInfo[] oppVehInfos;
    /// <summary>
    /// Indexed by game mode 0–2; each value is added to every opponent's base speed when the race
    /// starts.
    /// </summary>
    [Header ("0-Easy, 1-Medium, 2-Expert")]
    [Header ("Speed vehicals increase")]
    public float[] speedInc;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
