// Ads, the store and analytics, each played in the Main scene along the player's own path, then the
// rules they rest on: the interstitial draw among ready networks, the interstitial timing, the
// video failure path and the remove-ads flow. The service stand-ins print what they are asked, so
// the tests read the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : Play, IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    public AdsTests()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    int Count(string pattern)
    {
        return Regex.Matches(log.ToString(), pattern).Count;
    }

    /// <summary>Interstitials that a network showed (Unity's interstitial is its "video" placement).</summary>
    int Interstitials()
    {
        return Count(@"interstitial shown|\[UnityAds\] show video:");
    }

    static void Load()
    {
        Host.LoadScene("Main");
        Wait(0.1f);
    }

    static void Judge(int level)
    {
        GlobalValue.currentLevel = level;
        ADInterManager.instance.JudgeToShowInter();
    }

    static GameObject Overlay(string owner)
    {
        return Find(owner).transform.GetChild(0).gameObject;
    }

    static void OpenGift1()
    {
        Click("CharacterUIBtn");
        Wait(2);
        Click("LockGiftBtn1");
        Wait(0.6f);
    }

    [Fact]
    public void RewardedVideoUnlocksTheGiftCharacter()
    {
        PlayerPrefs.SetInt("IsShowedGiftUI10", 1);
        Load();
        OpenGift1();
        Click("CancelBtnInGiftUI");
        Wait(0.6f);
        Assert.Null(GameObject.Find("GiftUI"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockCharacter1"));

        Click("LockGiftBtn1");
        Wait(0.6f);
        Click("OpenBtnInGiftUI");
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockCharacter1"));
        Assert.Equal(2, PlayerPrefs.GetInt("IsShowedGiftUI10"));
        Assert.Null(GameObject.Find("LockGiftBtn1"));
        Find("1");
        Assert.False(Overlay("VideoAD").activeSelf);
        Wait(4);
        Click("UseBtnInGiftUI");
        Assert.Equal(1, PlayerPrefs.GetInt("lastChosenCharacterNum"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FirstInterstitialShowsWhenLevel6Starts()
    {
        PlayerPrefs.SetInt("PassedLevel6", 1);
        Load();
        Click("StartBtn");
        Wait(2.1f);
        Click("LevelBtn6");
        Wait(0.5f);
        Assert.Equal(0, Interstitials());
        Wait(0.7f);
        Assert.Equal(1, Interstitials());
        Assert.Equal(1, Count(@"\[Track\] interstitial show"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeToShowInter"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("ShowInterTimer"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RewardedVideoRunsTheRewardOnEveryNetwork()
    {
        Load();
        VideoAD video = VideoAD.instance;
        int rewards = 0;
        video.SetRewardCallback(() => rewards++);
        var networks = new HashSet<string>();
        for (int i = 1; i <= 12 && networks.Count < 3; i++)
        {
            int before = log.ToString().Length;
            video.ShowADVideo();
            string shown = Regex.Match(log.ToString().Substring(before), @"\[Track\] video show (\w+)").Groups[1].Value;
            networks.Add(shown);
            // AdMob's reward arrives in VideoAD's next Update, which hides the overlay then.
            Assert.Equal(shown == "AD_VIDEO_ADMOB", video.Loading.activeSelf);
            Host.Frame();
            Assert.Equal(i, rewards);
            Assert.False(video.Loading.activeSelf);
        }
        Assert.Equal(new[] { "AD_VIDEO_ADMOB", "AD_VIDEO_CHARTBOOST", "AD_VIDEO_UNITY" }, new SortedSet<string>(networks));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BannerShowsOnTheMenu()
    {
        Load();
        Assert.Equal(1, Count(@"\[Admob\] banner shown"));
        Assert.Equal(0, Count("banner hidden"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UnpaidRemoveAdsHidesTheOverlayAfterItsWaitAndKeepsAds()
    {
        Load();
        Click("SettingBtn");
        GameObject loading = Overlay("BuyUICallback");
        Click("RemoveADButton");
        Assert.Equal(1, Count(@"\[IAP\] buy remove_ads: unpaid"));
        Assert.True(loading.activeSelf);
        Wait(BuyUICallback.instance.waitSeconds - 0.1f);
        Assert.True(loading.activeSelf);
        Wait(0.2f);
        Assert.False(loading.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AdRemoved"));
        Find("RemoveADButton");
        Find("RestoreButton");
        Assert.Equal(0, Count("banner hidden"));
        Judge(6);
        Assert.Equal(1, Interstitials());
        Assert.Empty(Host.Errors);
    }

    // AdsManager: the interstitial network is drawn by weight among the ready ones only.
    [Fact]
    public void InterstitialIsDrawnByWeightAmongReadyNetworksOnly()
    {
        Load();
        AdsManager ads = AdsManager.instance;
        // The Android table itself; networks weighted 0 there are never ready on this machine, so
        // AdMob's weight is set to 0 to have a ready network weighted 0 (first in draw order).
        int[] weights = (int[])typeof(AdsManager).GetField("inter_dist_android", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
        Assert.Equal(new[] { 0, 30, 30, 0, 30, 0, 30 }, weights);
        weights[1] = 0;
        weights[6] = 60;
        var picks = new int[7];
        for (int i = 0; i < 300; i++)
        {
            ads.ShowADInter();
            string[] draw = ads.InterLog().Split(':');
            int pick = int.Parse(draw[1]) - 1;
            Assert.Equal('1', draw[0][pick]);
            Assert.True(i == 0 || draw[0][1] == '1', "AdMob loaded and ready");
            picks[pick]++;
        }
        Assert.Equal(0, picks[1]);
        Assert.Equal(0, picks[0] + picks[3] + picks[5]);
        Assert.InRange(picks[6] / (float)(picks[4] + picks[6]), 0.6f, 0.73f);
        Assert.Equal(300, Interstitials());

        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        ads.ShowADInter();
        Assert.Equal("0000000:0", ads.InterLog());
        Assert.Equal(300, Interstitials());
        Assert.Equal(300, Count(@"\[Track\] interstitial show"));
        Assert.Empty(Host.Errors);
    }

    // ADInterManager: the first interstitial on level 6, then after 100 s of play, never on 101.
    [Fact]
    public void InterstitialFirstOnLevel6ThenAfter100SecondsNeverOn101()
    {
        Load();
        Judge(5);
        Assert.Equal(0, Interstitials());
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTimeToShowInter"));
        Judge(6);
        Assert.Equal(1, Interstitials());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeToShowInter"));
        Wait(99);
        Judge(7);
        Assert.Equal(1, Interstitials());
        Wait(1.1f);
        Judge(101);
        Assert.Equal(1, Interstitials());
        Judge(7);
        Assert.Equal(2, Interstitials());
        Judge(8);
        Assert.Equal(2, Interstitials());
        Assert.Equal(0f, PlayerPrefs.GetFloat("ShowInterTimer"));
        Assert.Empty(Host.Errors);
    }

    // ADInterManager: the play time carries over from the save and is saved every 10 s.
    [Fact]
    public void InterstitialTimerCarriesOverAndIsSavedEvery10Seconds()
    {
        PlayerPrefs.SetInt("FirstTimeToShowInter", 1);
        PlayerPrefs.SetFloat("ShowInterTimer", 95);
        Load();
        Judge(7);
        Assert.Equal(0, Interstitials());
        Wait(9.8f);
        Assert.InRange(PlayerPrefs.GetFloat("ShowInterTimer"), 95f, 95.1f);
        Wait(0.2f);
        Assert.InRange(PlayerPrefs.GetFloat("ShowInterTimer"), 105f, 105.2f);
        Judge(7);
        Assert.Equal(1, Interstitials());
        Assert.Equal(0f, PlayerPrefs.GetFloat("ShowInterTimer"));
        Assert.Empty(Host.Errors);
    }

    // VideoAD: with no fill, the fail callback pops "Try Again"; the 10 s Timer hides the overlay.
    [Fact]
    public void NoFillFailsTheVideoAndTheOverlayHidesAfter10Seconds()
    {
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        PlayerPrefs.SetInt("IsShowedGiftUI10", 1);
        Load();
        OpenGift1();
        Click("OpenBtnInGiftUI");
        Assert.Equal("Try Again", Find("PopUpText").GetComponent<Text>().text);
        GameObject loading = Overlay("VideoAD");
        Assert.True(loading.activeSelf);
        Wait(9.8f);
        Assert.True(loading.activeSelf);
        Wait(0.2f);
        Assert.False(loading.activeSelf);
        Assert.Null(GameObject.Find("Wait10SecondFinishedTimer"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockCharacter1"));
        Assert.Equal(0, Count(@"\[Track\] video show"));
        Assert.Empty(Host.Errors);
    }

    // IAP: a paid purchase saves the removal, hides the buttons and the banner; no interstitial follows.
    [Fact]
    public void PaidRemoveAdsSavesItAndHidesButtonsBannerAndInterstitials()
    {
        Load();
        Click("SettingBtn");
        IAPInternal.instance.ApproveNextPurchaseForTest();
        Click("RemoveADButton");
        Assert.Equal(1, PlayerPrefs.GetInt("AdRemoved"));
        Assert.Null(GameObject.Find("RemoveADButton"));
        Assert.Null(GameObject.Find("RestoreButton"));
        Assert.False(Overlay("BuyUICallback").activeSelf);
        Assert.Equal("success", Find("PopUpText").GetComponent<Text>().text);
        Assert.True(log.ToString().LastIndexOf("[Admob] banner hidden") > log.ToString().IndexOf("[Admob] banner shown"));
        Judge(6);
        Assert.Equal(0, Interstitials());
        Assert.Empty(Host.Errors);
    }

    // IAP and BannerShow: with the removal saved, the menu starts without the buttons or a banner.
    [Fact]
    public void SavedRemovalHidesTheButtonsAndTheBannerAtStart()
    {
        PlayerPrefs.SetInt("AdRemoved", 1);
        Load();
        Click("SettingBtn");
        Assert.Null(GameObject.Find("RemoveADButton"));
        Assert.Null(GameObject.Find("RestoreButton"));
        Assert.Equal(0, Count("banner shown"));
        Assert.Equal(1, Count(@"\[Admob\] banner hidden"));
        Assert.Empty(Host.Errors);
    }
}
