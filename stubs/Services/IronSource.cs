// Stand-in for the ironSource SDK (global IronSource and IronSourceAdUnits), written from the
// calls in src/AdsManager.cs and src/VideoAD.cs. There is fill unless ADS_NO_FILL is "1"; no
// rewarded video is ever available.
using System;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";

    public const string INTERSTITIAL = "interstitial";
}

public class IronSource
{
    private static IronSource agent;

    private bool interstitialLoaded;

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public void init(string appKey, string[] adUnits)
    {
        Debug.Log("[IronSource] init, app key " + appKey + ", ad units " + string.Join(", ", adUnits));
    }

    public bool isInterstitialReady()
    {
        return interstitialLoaded && HasFill();
    }

    public void loadInterstitial()
    {
        interstitialLoaded = HasFill();
        Debug.Log("[IronSource] interstitial " + (interstitialLoaded ? "loaded" : "failed to load (no fill)"));
    }

    public void showInterstitial()
    {
        if (!isInterstitialReady())
        {
            Debug.Log("[IronSource] interstitial not ready, nothing shown");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[IronSource] interstitial shown");
    }

    public bool isRewardedVideoAvailable()
    {
        // No rewarded video is ever available here, whatever ADS_NO_FILL says, so
        // showRewardedVideo only logs; the real SDK reports availability from loaded ads.
        return false;
    }

    public void showRewardedVideo(string placement)
    {
        Debug.Log("[IronSource] rewarded video " + placement + " not available, nothing shown");
    }

    internal static void Reset()
    {
        agent = null;
    }

    private static bool HasFill()
    {
        return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
    }
}
