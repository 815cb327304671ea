// Stand-in for the Google Mobile Ads rewarded video SDK (namespace GoogleMobileAds.Api), written
// from the calls in src/VideoAD.cs. There is fill unless ADS_NO_FILL is "1".
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance = new RewardBasedVideoAd();

        private bool loaded;

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = HasFill();
            UnityEngine.Debug.Log("[AdMob video] load " + adUnitId + ": " + (loaded ? "loaded" : "failed to load (no fill)"));
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded && HasFill();
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                UnityEngine.Debug.Log("[AdMob video] show: no video loaded");
                return;
            }
            UnityEngine.Debug.Log("[AdMob video] show: video plays to the end");
            // Show raises opening, started, rewarded with a fixed amount of 1, then closed, all
            // before returning, and never raises OnAdLeavingApplication; the real SDK reports
            // these as the video plays.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
            loaded = false;
        }

        internal static void Reset()
        {
            instance = new RewardBasedVideoAd();
        }

        private static bool HasFill()
        {
            return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
        }
    }
}
