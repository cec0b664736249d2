/*
 * Static analytics hooks whose report methods have empty bodies, apart from UnlockLevel, which
 * stores the highest level index reached in PlayerPrefs.
 */
using UnityEngine;

public class MyGA
{
    public static void ReportScreen(string screenName)
    {
    }

    public static void UnlockLevel(int levelIndex, bool isSingleMode)
    {
        // The index packs chapter and level: 305 gives chapter 3, and level reads "Level 5" or
        // "Level-Coop 5".
        int chapter = levelIndex / 100;

        string level = isSingleMode ? "Level" : "Level-Coop";
        level += " " + (levelIndex % 100).ToString();
        // This only ever raises BestLevel. A missing key reads as 0, so the first positive index
        // unlocked is saved.
        if (PlayerPrefs.GetInt("BestLevel", 0) < levelIndex)
        {
            PlayerPrefs.SetInt("BestLevel", levelIndex);
        }
    }

    internal static void ReportGameOver(int levelIndex, bool isSingleMode)
    {
    }

    internal static void ReportReceivedGift(int numberDayRecieveGift)
    {
    }

    internal static void ReportRequestedInterstitial()
    {
    }

    internal static void ReportOpenedInterstitial()
    {
    }

    internal static void ReportRequestedRewarded()
    {
    }

    internal static void ReportOpenedRewarded()
    {
    }

    internal static void ReportNoRewarded()
    {
    }

    internal static void ReportNoInterstitial()
    {
    }
}
