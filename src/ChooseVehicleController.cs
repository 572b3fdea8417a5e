/*
 * Serializable groups of UI references set in the Inspector: one rank row, a rank panel made of
 * rows, and start and game-over popups whose Text arrays hold the rank, driver, vehicle and time
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RankDetail
{
    public GameObject mainObj;
    public Text no;
    public Text name;
}

[System.Serializable]
public class RankUI
{
    public GameObject rank;
    public RankDetail[] rankDetails;
}

[System.Serializable]
public class StartingPopupUI
{
    public GameObject main;
    public Text[] rankNos;
    public Text[] drivers;
    public Text[] vehicals;
}

[System.Serializable]
public class GameoverPopupUI
{
    public GameObject main;
    public Text[] rankNos;
    public Text[] drivers;
    public Text[] vehicals;
    public Text[] bestLapTime;
    public Text[] totalTime;
}
