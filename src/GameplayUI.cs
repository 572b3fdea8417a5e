/*
 * A serializable holder that groups the gameplay, pause, level-complete, fail and watch-video
 * panels and their text objects. They appear together as one block under the gameplayUI field of
 * SharedContent.
 */
using System;
using UnityEngine;

[Serializable]
public class GameplayUI
{
    public GameObject gameplayPanel;

    public GameObject pausePanel;
    public GameObject totalCoinsText;

    [Header("Level Complete")]
    public GameObject trackCompletePanel;

    public GameObject trackCompleteRewardText;
    public GameObject lvlCmpBestText;
    public GameObject lvlCmpCurrentText;

    [Header("Gameover")]
    public GameObject trackFailPanel;
    public GameObject lvlFailBestText;

    [Header("Watch Video Panel")]
    public GameObject watchVideoPanel;
}
