// Stand-in for the ad services (Unity Ads and the Facebook Audience Network interstitial), written
// from the calls of src/; no ad network is reached. Showing an ad prints a line.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>How the next ads end; a test may set it. Until then they are watched to the end.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad shown: " + placementId + ", " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}

public class InterstitialAdFB : MonoBehaviour
{
    public void ShowInterstitial() => Console.WriteLine("Interstitial ad shown");
}
