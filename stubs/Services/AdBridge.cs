// Stand-in for the platform's native ad bridge (global AdBridge), written from the calls in
// src/AdsManager.cs and src/VideoAD.cs. GDT, Vungle and AppLovin are not on this machine; the
// Chartboost members use the Chartboost stand-in. Holds no state.
using ChartboostSDK;
using UnityEngine;

public class AdBridge
{
    public static readonly AdBridge instance = new AdBridge();

    public void Init_AD_GDT()
    {
        Debug.Log("[AdBridge] GDT is not on this machine");
    }

    public void Init_AD_Vungle()
    {
        Debug.Log("[AdBridge] Vungle is not on this machine");
    }

    public void Init_AD_Chartboost()
    {
        Debug.Log("[AdBridge] Chartboost runs through its stand-in; ChartboostSetup caches its ads");
    }

    public void Init_ApplovInter()
    {
        Debug.Log("[AdBridge] AppLovin is not on this machine");
    }

    public bool _gdtInterReady()
    {
        return false;
    }

    public bool _ApplovInterReady()
    {
        return false;
    }

    public bool VungleInterReady()
    {
        return false;
    }

    public bool VungleReady()
    {
        return false;
    }

    public bool ApplovinVideoReady()
    {
        return false;
    }

    public void Show_Inter_GDT()
    {
        Debug.Log("[AdBridge] GDT interstitial: GDT is not on this machine");
    }

    public void ShowApplovInter()
    {
        Debug.Log("[AdBridge] AppLovin interstitial: AppLovin is not on this machine");
    }

    public void VungleInterShow()
    {
        Debug.Log("[AdBridge] Vungle interstitial: Vungle is not on this machine");
    }

    public void ShowVungle()
    {
        Debug.Log("[AdBridge] Vungle video: Vungle is not on this machine");
    }

    public void ApplovinVideoShow()
    {
        Debug.Log("[AdBridge] AppLovin video: AppLovin is not on this machine");
    }

    public void Remove_Banner_GDT()
    {
        Debug.Log("[AdBridge] GDT banner removed (GDT is not on this machine)");
    }

    public bool ChartboostInterReady()
    {
        return Chartboost.hasInterstitial(CBLocation.HomeScreen);
    }

    public bool ChartboostVideoReady()
    {
        return Chartboost.hasRewardedVideo(CBLocation.HomeScreen);
    }

    public void ShowChartboostInter()
    {
        Chartboost.showInterstitial(CBLocation.HomeScreen);
    }

    public void ShowChartboostVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.HomeScreen);
    }

    public bool isIphoneXDevice()
    {
        return Screen.width == 2436 && Screen.height == 1125;
    }
}
