using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Sits on the persistent "AdManager" object that MainUI creates. Shows Unity Ads' full-screen
/// and rewarded placements.
/// </summary>
public class Ads_Script : MonoBehaviour
{
    public void ShowFullScreenAd()
    {
        // RemoveAds is 1 once ads are removed, and then no full-screen ad shows.
        if (GlobalValues.RemoveAds != 1)
        {
            Advertisement.Show("video");
        }
    }

    public void Show_Reward_Ads()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleRewardResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleRewardResult(ShowResult result)
    {
        // Only an ad watched to the end earns the retry. Goal.Update picks the flag up.
        if (result == ShowResult.Finished)
        {
            GlobalValues.rewardedAdViewed = true;
        }
    }
}
