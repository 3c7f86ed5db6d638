// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network is reached. Show
// prints which placement was shown and reports the result to the options' callback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What each shown ad reports: Finished, unless a test sets it.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
