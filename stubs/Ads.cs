// Stand-in for the ad service: it prints what would be shown. A rewarded video counts as watched and
// its reward goes to the level selection screen that registered itself.
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public string productName = "Game";
    public LevelSelectionScript levelSelectionScript;

    public void LogScreen(string text)
    {
        Debug.Log("ads log: " + text);
    }
}

public static class ConsoliGSSUtills
{
    public static void showAd(int adNumber)
    {
        Debug.Log("ad: interstitial " + adNumber + " shown");
    }
}

public static class ConsoliPELDERIXUtills
{
    public static void showExitAd()
    {
        Debug.Log("ad: exit ad shown");
    }

    public static void showRewardedVideo()
    {
        Debug.Log("ad: rewarded video watched");
        ConsoliAds.Instance.levelSelectionScript.startWatchVideoLevel();
    }
}
