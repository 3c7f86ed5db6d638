/*
 * Static fields shared by every scene and script: audio toggles, ad flags, ground-contact flags
 * for the four players, the two scores and one shared button flag. Being static, they survive
 * scene reloads. Only RemoveAds is written to and read back from PlayerPrefs.
 */
using UnityEngine;

public class GlobalValues : MonoBehaviour
{
    public static string shareLink = "https://play.google.com/store/apps/details?id=com.example.sportsphysics";
    public static string likeLink = "https://www.facebook.com/ExampleGamesPage/";

    //Ads Values
    public static bool adsActive;
    public static bool isMusicON=true, isSoundON=true;
    public static bool isMusicPlaying;
    public static int RemoveAds;

    //Ad Trigures
    public static bool googleAdFailed;
    public static bool rewardedAdViewed;
    public static bool unityAdFailed;

    //Add Ids

    //Banner Ids:
    public static string IosBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public static string IosInterId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    public static string IosVideoId = "YOUR_IOS_VIDEO_AD_UNIT_ID";

    //Trigers
    public static bool Start;
    public static bool onGroundRight1, onGroundLeft1;
    public static bool onGroundRight2, onGroundLeft2;
    public static int redScore, greenScore;
    public static bool buttonPressed;

    // Save Data
    public static void SaveData()
    {
        PlayerPrefs.SetInt("RemoveAds", RemoveAds);
        PlayerPrefs.Save();
    }

    public static void DeleteAll()
    {
        // Clears every PlayerPrefs key, not only RemoveAds, while the static fields keep their
        // values until LoadData runs.
        PlayerPrefs.DeleteAll();
    }

    public static void LoadData()
    {
        // With no saved key the default 0 is used.
        RemoveAds = PlayerPrefs.GetInt("RemoveAds", 0);
    }
}
