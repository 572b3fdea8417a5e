using UnityEngine;

/// <summary>
/// Race HUD and popups as GameManager drives them: the starting popup, countdown, timer, top bar,
/// live ranking, pause panel, loading screen and the game-over table.
/// </summary>
public class UIManager : MonoBehaviour
{
    public IxviDor.FTimer timer;
    public GameObject topbar;
    public GameObject pausePanel;
    public GameObject loadingScreen;
    [Tooltip("3, 2, 1, GO")]
    public GameObject[] countdown;
    public RankUI rankUI;
    public StartingPopupUI startingPopupUI;
    public GameoverPopupUI gameoverPopupUI;

    int countdownIndex;

    /// <summary>
    /// Static events outlive this object, so the subscription is removed in OnDisable.
    /// </summary>
    void OnEnable()
    {
        RankCalculatorController.rankingEvent += updateRanking;
    }

    void OnDisable()
    {
        RankCalculatorController.rankingEvent -= updateRanking;
    }

    /// <summary>
    /// Row i gets rank i + 1; rows past the last name are hidden.
    /// </summary>
    void updateRanking(string[] rankNames)
    {
        for (int i = 0; i < rankUI.rankDetails.Length; i++)
        {
            rankUI.rankDetails[i].mainObj.SetActive(i < rankNames.Length);
            if (i < rankNames.Length)
            {
                rankUI.rankDetails[i].no.text = (i + 1).ToString();
                rankUI.rankDetails[i].name.text = rankNames[i];
            }
        }
    }

    public void showStartingPopup(string[] userNames, string[] vehicalNames)
    {
        startingPopupUI.main.SetActive(true);
        for (int i = 0; i < userNames.Length; i++)
        {
            startingPopupUI.rankNos[i].text = (i + 1).ToString();
            startingPopupUI.drivers[i].text = userNames[i];
            startingPopupUI.vehicals[i].text = vehicalNames[i];
        }
    }

    public void showTimer()
    {
        timer.gameObject.SetActive(true);
    }

    public void closeTimer()
    {
        timer.gameObject.SetActive(false);
    }

    public void startTimer()
    {
        timer.startTimer(0f);
    }

    public void stopTimer()
    {
        timer.stopTimer();
    }

    public void showTopbar()
    {
        topbar.SetActive(true);
    }

    public void closeTopbar()
    {
        topbar.SetActive(false);
    }

    /// <summary>
    /// Each call shows the next countdown object and hides the one before it.
    /// </summary>
    public void showCountdown()
    {
        if (countdownIndex > 0)
        {
            countdown[countdownIndex - 1].SetActive(false);
        }
        countdown[countdownIndex].SetActive(true);
        countdownIndex++;
    }

    public void showRanking()
    {
        rankUI.rank.SetActive(true);
    }

    public void showPausePanel()
    {
        pausePanel.SetActive(true);
    }

    public void closePausePanel()
    {
        pausePanel.SetActive(false);
    }

    public void showLoadingScreen()
    {
        loadingScreen.SetActive(true);
    }

    public void showGameover(GameoverInfo[] gOInfos)
    {
        gameoverPopupUI.main.SetActive(true);
        for (int i = 0; i < gOInfos.Length; i++)
        {
            gameoverPopupUI.rankNos[i].text = (i + 1).ToString();
            gameoverPopupUI.drivers[i].text = gOInfos[i].driverName;
            gameoverPopupUI.vehicals[i].text = gOInfos[i].vehicalName;
            gameoverPopupUI.bestLapTime[i].text = gOInfos[i].bestLapTime;
            gameoverPopupUI.totalTime[i].text = gOInfos[i].totalElapsedTime;
        }
    }
}
