/*
 * Shows rewarded videos from whichever ad network has one ready. ShowADVideo raises a loading
 * overlay, arms a 10-second timer that hides it, then probes each network and picks one at random
 * with equal weight among the ready ones. Results arrive through the Unity Ads result callback,
 * the AdMob events, or direct calls to RewardedVideoCallback and RewardVideoFail. Success runs the
 * reward or relive callback chosen by callbackType, and failure runs failRewardCallback. The
 * callbacks are static, so callers set them before ShowADVideo. An AdMob reward is deferred to
 * Update through two static flags.
 */
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;


public class VideoAD : CommonUI {

    /// <summary>
    /// Chooses which callback RewardedVideoCallback runs, reward or relive; any other value runs
    /// neither.
    /// </summary>
    public CallbackType callbackType;
    /// <summary>
    /// These are static, so setting them through any instance affects every instance, and they stay
    /// until overwritten.
    /// </summary>
    static VideoCallback       rewardCallback;
    static VideoCallback       reliveCallback;
    static VideoCallback       failRewardCallback;

	private const string RewardedZoneId = "rewardedVideo";

	private const string AdmobVideoAdId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
    
    static VideoAD videoInstance;
    static AdVideoType videoIndex;

    /// <summary>
    /// 添加admob激励视频通知
    /// </summary>
	private static bool rewardBasedEventHandlersSet = false;

    /// <summary>
    /// admobShowFinished is set when AdMob grants the reward. On close it becomes admobReward,
    /// which Update consumes to run RewardedVideoCallback once.
    /// </summary>
    static bool admobReward;
    static bool admobShowFinished;


    public static VideoAD instance {

        get {
            return videoInstance;
        }
    }

    public void SetRewardCallback(VideoCallback callback) {

        UnityEngine.Debug.Log("--set reward callback");
        rewardCallback = callback;
    }

    public void SetReliveCallback(VideoCallback callback) {

        reliveCallback = callback;
    }

    public void SetFailCallback(VideoCallback callback) {

        failRewardCallback = callback;
    }

	void RequestAdmobVideo() {
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

		//register for ad event(s)
		if (!rewardBasedEventHandlersSet)
		{
			rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
			rewardBasedEventHandlersSet = true;
		}

		UnityEngine.Debug.LogFormat ("--admob video {0}", AdmobVideoAdId);
		AdRequest rewardedRequest = new AdRequest.Builder ().Build ();
		rewardBasedVideo.LoadAd (rewardedRequest, AdmobVideoAdId);
	}

	/// <summary>
	/// When the ad is not loaded, this starts a fresh load as a side effect and reports false, so
	/// each readiness check also drives AdMob reloading.
	/// </summary>
	bool AdmobVideoReady() {
		RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;
		if (rewardBasedVideo.IsLoaded ()) {
			return true;
		} else {
			RequestAdmobVideo ();
			return false;
		}
	}

    public void ShowADVideo () {

        if (rewardCallback == null) {

            UnityEngine.Debug.Log ("--reward callback null");

        } else {

            UnityEngine.Debug.Log ("--reward callback not null");
        }

        // The overlay goes up before any network is chosen. WaitFor10Second, handed to the timer
        // with 10f, hides it if it is still active.
        LoadingActive ();

        Timer t = Timer.createTimer ("Wait10SecondFinishedTimer");

        t.startTiming (10f, WaitFor10Second, null, true, false, true);

		CheckAD ();
    }

    public void RewardedVideoCallback () {
        
        UnityEngine.Debug.Log ("The ad was successfully shown.");
        
        if (callbackType == CallbackType.RewardCallBack) {
            
            // For AdMob the overlay is not hidden here. The branch below still hides it whenever a
            // reward callback is set.
            if (videoIndex != AdVideoType.AD_VIDEO_ADMOB) {

                LoadingInactive ();
            }

            if (rewardCallback != null) {

                UnityEngine.Debug.Log ("--exe reward callback");

                LoadingInactive ();

                rewardCallback ();

            } else {

                UnityEngine.Debug.Log ("--reward callback null ");
            }
            
        } else if (callbackType == CallbackType.ReliveCallBack) {
            
            if (reliveCallback != null) {

                LoadingInactive ();

                reliveCallback ();

            } else {

                UnityEngine.Debug.Log ("--rewardlive callback null ");
            }
        }
    }

    public void RewardVideoFail () {

        if (failRewardCallback != null) {

            failRewardCallback ();
        }
    }

    /// <summary>
    /// Checks the networks in a fixed order and returns at the first ready one. Reaching the AdMob
    /// check while it is not loaded starts a new AdMob load.
    /// </summary>
    public bool VideoReady () {

		if (Advertisement.isInitialized && Advertisement.IsReady (RewardedZoneId)) {

			return true;
		}

        if (AdBridge.instance.ChartboostVideoReady()) {

            return true;
        }

        if (AdBridge.instance.VungleReady()) {

            return true;
        }

		if (AdmobVideoReady ()) {

			return true;
		}


		if (IronSource.Agent.isRewardedVideoAvailable ()) {

			return true;
		}

        if (AdBridge.instance.ApplovinVideoReady()) {

            return true;
        }

        return false;
    }

    void WaitFor10Second () {

        UnityEngine.Debug.Log ("--wait 10 second finished");

        if (Loading.activeInHierarchy) {

            UnityEngine.Debug.Log("--LoadingInactiv");
            LoadingInactive ();
        }
    }

    void Awake () {

        videoInstance = this;

        if (Advertisement.isSupported) {
			// Unity Ads is initialized only where the platform supports it, with test mode off.
			// The AdMob load below starts regardless.
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }

		RequestAdmobVideo();
    }

    // Use this for initialization
    void Start () {

		admobReward = false;
		admobShowFinished = false;
    }
    
    // Update is called once per frame
    void Update () {

		// Consumes the flag set by the AdMob close handler, so the reward path runs on a frame
		// after the ad closes.
		if (admobReward)
		{
			RewardedVideoCallback ();
			admobReward = false;
		}
    }

    void ShowUnityVideo() {

		var options = new ShowOptions {resultCallback = handleShowResult};
		Advertisement.Show(RewardedZoneId, options);
        
    }

    bool RewardVideoReady (AdVideoType video_index) {

        switch (video_index) {

        case AdVideoType.AD_VIDEO_UNITY:

			if (Advertisement.isInitialized && Advertisement.IsReady (RewardedZoneId)) {

				return true;
			} else {

				return false;
			}

        case AdVideoType.AD_VIDEO_CHARTBOOST:

            return AdBridge.instance.ChartboostVideoReady();

        case AdVideoType.AD_VIDEO_VUNGLE:

            return AdBridge.instance.VungleReady();

		case AdVideoType.AD_VIDEO_ADMOB:

			return AdmobVideoReady ();

		case AdVideoType.AD_VIDEO_IRONSRC:

			return IronSource.Agent.isRewardedVideoAvailable ();

        case AdVideoType.AD_VIDEO_APPLOVIN:

            return AdBridge.instance.ApplovinVideoReady();

        default:

            // Any enum value without a case counts as ready.
            return true;
        }
    }

    /// <summary>
    /// Gives each ready network a weight of 50 and draws uniformly. With Unity and AdMob ready,
    /// readyArray is [Unity, AdMob] and randArray is [50, 100]. A draw of 0–49 picks Unity and
    /// 50–99 picks AdMob. With none ready, val_add is 0, Random.Range(0, 0) returns 0 and the loop
    /// never runs, so AD_VIDEO_NONE is returned.
    /// </summary>
    AdVideoType GenRewardVideo () {

		// Indices 0 to AD_VIDEO_NUM-1 are probed as network types, so AD_VIDEO_NUM serves as the
		// network count.
		const int video_num = (int)AdVideoType.AD_VIDEO_NUM;

        int randAD, val_add = 0;
        int[] randArray = new int[video_num];

        int[] readyArray = new int[video_num];
        int ready_num = 0, index = 0;

        for (index = 0; index < video_num; index ++) {
            
            if (RewardVideoReady ((AdVideoType)index)) {
                
                readyArray [ready_num ++] = index;
                UnityEngine.Debug.LogFormat ("--video {0} ready!", ((AdVideoType)index));
            } else {
                
                UnityEngine.Debug.LogFormat ("--video {0} NOT ready!", ((AdVideoType)index));
            }
        }
        
        UnityEngine.Debug.LogFormat ("--video ready count = {0}", ready_num);
        
        for (index = 0; index < ready_num; index ++) {
                
            val_add += 50;
            randArray [index] = val_add;
        }
        
        // The integer overload excludes the upper bound, so draws run from 0 to val_add-1.
        randAD = UnityEngine.Random.Range (0, val_add);
        UnityEngine.Debug.LogFormat ("--video rand ad = {0} val_add = {1}", randAD, val_add);

        // The first slot whose cumulative weight is above the draw wins, so a draw of exactly 50
        // goes to the second ready network.
        for (index = 0; index < ready_num; index ++) {
                
            if (randAD < randArray[index] && readyArray[index] < video_num) {
                
                UnityEngine.Debug.LogFormat ("--video gen ad type = {0}", ((AdVideoType)readyArray[index]));
                return (AdVideoType)readyArray[index];
            }
        }

        return AdVideoType.AD_VIDEO_NONE;
    }

    void CheckAD () {

        // videoIndex is static and is read later by RewardedVideoCallback to decide whether to
        // hide the overlay.
        videoIndex = GenRewardVideo ();

        if (videoIndex != AdVideoType.AD_VIDEO_NONE) {

            TrackEvent.TrackVideoShow (videoIndex);
        }

        switch (videoIndex) {

        case AdVideoType.AD_VIDEO_UNITY:
            UnityEngine.Debug.Log("--video unity ready");
            ShowUnityVideo ();
            break;

        case AdVideoType.AD_VIDEO_CHARTBOOST:
            UnityEngine.Debug.Log("--video chartboost ready");
            AdBridge.instance.ShowChartboostVideo();
            break;

        case AdVideoType.AD_VIDEO_VUNGLE:
            UnityEngine.Debug.Log("--show video vungle");
            AdBridge.instance.ShowVungle();
            break;

		case AdVideoType.AD_VIDEO_ADMOB:
            UnityEngine.Debug.Log("--show video admob ");
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance.Show ();
			break;

		case AdVideoType.AD_VIDEO_IRONSRC:
            IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");
			break;

        case AdVideoType.AD_VIDEO_APPLOVIN:
            AdBridge.instance.ApplovinVideoShow();
            break;

        // Reached with AD_VIDEO_NONE when nothing was ready. The fail callback runs at once, while
        // the overlay stays until the 10-second timer fires.
        default:
            UnityEngine.Debug.Log("--ALL VIDEO NOT READY!");

            if (failRewardCallback != null) {

                failRewardCallback ();
            }

            break;
        }
    }

	void handleShowResult (ShowResult result) {

        // The overlay is hidden for every result before dispatching.
        LoadingInactive ();

		switch (result) {

		    case ShowResult.Finished: 
                
                RewardedVideoCallback ();
        
                break;

		    case ShowResult.Skipped:

				UnityEngine.Debug.Log ("The ad was skipped before reaching the end.");

                if (failRewardCallback != null) {

                    failRewardCallback ();
                }

                break;

		    case ShowResult.Failed:

				UnityEngine.Debug.LogError ("The ad failed to be shown.");

                if (failRewardCallback != null) {

                    failRewardCallback ();
                }

                break;
		}
    }

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		UnityEngine.Debug.Log("User rewarded with: " + amount.ToString() + " " + type);

		// Only records the reward. The callbacks wait for the close event, which turns this into
		// admobReward.
		admobShowFinished = true;
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoLoaded");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoFailedToLoad");
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoOpened");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoStarted");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoClosed");

		// A close with no prior reward does nothing, so a skipped AdMob video runs neither the
		// reward nor the fail callback.
		if (admobShowFinished) {

			admobReward = true;
			admobShowFinished = false;
		}
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log ("--HandleRewardBasedVideoLeftApplication");
	}
}
