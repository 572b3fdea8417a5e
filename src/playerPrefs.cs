using UnityEngine;

/// <summary>
/// Saved game values, each kept in PlayerPrefs under its key in Constants.
/// </summary>
public static class playerPrefs
{
    public static int getSelectedVehical()
    {
        return PlayerPrefs.GetInt(Constants.kSELECTED_VEHICAL, 0);
    }

    public static void setSelectedMode(int mode)
    {
        PlayerPrefs.SetInt(Constants.kGAME_MODE, mode);
    }

    public static int getSelectedMode()
    {
        return PlayerPrefs.GetInt(Constants.kGAME_MODE, 0);
    }

    public static int getTotalCash()
    {
        return PlayerPrefs.GetInt(Constants.kTOTAL_CASH, 0);
    }

    public static void incTotalCash(int cash)
    {
        PlayerPrefs.SetInt(Constants.kTOTAL_CASH, getTotalCash() + cash);
    }

    /// <summary>
    /// Counts the unlocked tracks; the first track is always open.
    /// </summary>
    public static int getMaxUnlockedLvl()
    {
        return PlayerPrefs.GetInt(Constants.KMAXUNLOCKEDLVL, 1);
    }

    public static void incMaxUnlockedLvl(int count)
    {
        PlayerPrefs.SetInt(Constants.KMAXUNLOCKEDLVL, getMaxUnlockedLvl() + count);
    }

    public static void setLaps(int laps)
    {
        PlayerPrefs.SetInt(Constants.kCURRENT_LAP, laps);
    }

    public static int getLaps()
    {
        return PlayerPrefs.GetInt(Constants.kCURRENT_LAP, 3);
    }

    public static string getUserName()
    {
        return PlayerPrefs.GetString(Constants.kUSER_NAME, "Player1");
    }

    /// <summary>
    /// Counts finished races for the ad check; no ad is shown here.
    /// </summary>
    public static void updateChartboostChk()
    {
        PlayerPrefs.SetInt(Constants.CHARTBOOSTCOUNT, PlayerPrefs.GetInt(Constants.CHARTBOOSTCOUNT, 0) + 1);
    }
}
