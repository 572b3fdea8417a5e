using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests : IDisposable
{
    public void Dispose() => Host.Reset();

    [Fact]
    public void LevelSelection_EnablesUnlockedLevelsOnly()
    {
        PlayerPrefs.SetInt(Constants.KMAXUNLOCKEDLVL, 2);
        GameObject[] levels = new GameObject[3];
        LevelSelection selection = null;
        Host.Build(() =>
        {
            SharedContent shared = new GameObject("Shared").AddComponent<SharedContent>();
            shared.coins = new GameObject("Coins").AddComponent<Text>();
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i] = new GameObject("Level" + i);
                levels[i].AddComponent<Button>().interactable = false;
                new GameObject("Label").transform.SetParent(levels[i].transform, false);
                new GameObject("Lock").transform.SetParent(levels[i].transform, false);
            }
            selection = new GameObject("LevelSelection").AddComponent<LevelSelection>();
            selection.sharedcontent = shared;
            selection.Levels = levels;
        });
        Assert.True(levels[1].GetComponent<Button>().interactable);
        Assert.False(levels[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(levels[2].GetComponent<Button>().interactable);
        Assert.True(levels[2].transform.GetChild(1).gameObject.activeSelf);
    }
}
