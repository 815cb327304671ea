// Stand-in for the Chartboost SDK (namespace ChartboostSDK: Chartboost, CBLocation,
// CBImpressionError), written from the calls in src/ChartboostSetup.cs and the Chartboost members
// of the AdBridge stand-in. There is fill unless ADS_NO_FILL is "1".
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        NoAdFound
    }

    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Chartboost : UnityEngine.MonoBehaviour
    {
        private static readonly HashSet<CBLocation> cachedVideos = new HashSet<CBLocation>();

        private static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();

        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static bool hasRewardedVideo(CBLocation location)
        {
            return cachedVideos.Contains(location) && HasFill();
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            // Caching succeeds or fails within this call and raises its event before returning,
            // whereas the real SDK loads over the network and reports later.
            if (HasFill())
            {
                cachedVideos.Add(location);
                UnityEngine.Debug.Log("[Chartboost] rewarded video cached at " + location);
                didCacheRewardedVideo?.Invoke(location);
            }
            else
            {
                cachedVideos.Remove(location);
                UnityEngine.Debug.Log("[Chartboost] rewarded video failed to load at " + location + " (no fill)");
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
            }
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!hasRewardedVideo(location))
            {
                UnityEngine.Debug.Log("[Chartboost] no rewarded video cached at " + location);
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            cachedVideos.Remove(location);
            UnityEngine.Debug.Log("[Chartboost] rewarded video shown at " + location);
            // Showing completes at once with a reward of 1, then closes; didDismissRewardedVideo
            // and didClickRewardedVideo are never raised, while the real SDK raises events as the
            // viewer watches, dismisses or clicks.
            didCompleteRewardedVideo?.Invoke(location, 1);
            didCloseRewardedVideo?.Invoke(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cachedInterstitials.Contains(location) && HasFill();
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (HasFill())
            {
                cachedInterstitials.Add(location);
                UnityEngine.Debug.Log("[Chartboost] interstitial cached at " + location);
            }
            else
            {
                cachedInterstitials.Remove(location);
                UnityEngine.Debug.Log("[Chartboost] interstitial failed to load at " + location + " (no fill)");
            }
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!hasInterstitial(location))
            {
                UnityEngine.Debug.Log("[Chartboost] no interstitial cached at " + location + ", nothing shown");
                return;
            }
            cachedInterstitials.Remove(location);
            UnityEngine.Debug.Log("[Chartboost] interstitial shown at " + location);
        }

        internal static void Reset()
        {
            cachedVideos.Clear();
            cachedInterstitials.Clear();
            didFailToLoadRewardedVideo = null;
            didDismissRewardedVideo = null;
            didCloseRewardedVideo = null;
            didClickRewardedVideo = null;
            didCacheRewardedVideo = null;
            didCompleteRewardedVideo = null;
        }

        private static bool HasFill()
        {
            return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
        }
    }
}
