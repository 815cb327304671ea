// Stand-in for the AdMob banner and interstitial plug-in (global Admob), written from the calls in
// src/AdsManager.cs. There is fill unless ADS_NO_FILL is "1".
using System;
using UnityEngine;

public class Admob
{
    private static Admob current;

    private bool bannerShown;

    private bool interstitialLoaded;

    public static Admob instance
    {
        get
        {
            if (current == null)
            {
                current = new Admob();
            }
            return current;
        }
    }

    public void Init(string bannerId, string interId)
    {
        Debug.Log("[Admob] init, banner " + bannerId + ", interstitial " + interId);
    }

    public void ShowBanner()
    {
        bannerShown = HasFill();
        Debug.Log("[Admob] banner " + (bannerShown ? "shown" : "failed to load (no fill), hidden"));
    }

    public void HideBanner()
    {
        bannerShown = false;
        Debug.Log("[Admob] banner hidden");
    }

    public bool IsInsterstitialReady()
    {
        return interstitialLoaded && HasFill();
    }

    public void LoadInterstitial()
    {
        interstitialLoaded = HasFill();
        Debug.Log("[Admob] interstitial " + (interstitialLoaded ? "loaded" : "failed to load (no fill)"));
    }

    public void ShowInterstitial()
    {
        if (!IsInsterstitialReady())
        {
            Debug.Log("[Admob] interstitial not ready, nothing shown");
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[Admob] interstitial shown");
    }

    internal static void Reset()
    {
        current = null;
    }

    /// <summary>
    /// Fill depends only on ADS_NO_FILL, read at each call, so setting it later makes a loaded
    /// interstitial not ready; real fill comes from the ad network.
    /// </summary>
    private static bool HasFill()
    {
        return Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
    }
}
