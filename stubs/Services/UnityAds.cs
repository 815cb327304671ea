// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements), written from the calls in
// src/VideoAD.cs and src/AdsManager.cs. There is fill unless ADS_NO_FILL is "1".
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("[UnityAds] initialized, game id " + gameId + ", test mode " + testMode);
        }

        public static bool IsReady(string placement)
        {
            return isInitialized && HasFill();
        }

        public static void Show(string placement)
        {
            Show(placement, null);
        }

        public static void Show(string placement, ShowOptions options)
        {
            // Show finishes at once when ready and fails otherwise; Skipped never comes back,
            // while the real SDK reports how the viewer ended the ad.
            ShowResult result = IsReady(placement) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[UnityAds] show " + placement + ": " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }

        internal static void Reset()
        {
            isInitialized = false;
        }

        private static bool HasFill()
        {
            return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
        }
    }
}
