/*
 * Keeps one lazily created ad manager that initializes several ad SDKs on first access, holds the
 * persisted ads-removed flag, and chooses which banner and interstitial network to use. For
 * interstitials, GenInter polls every network through InterReady and then picks one ready network
 * at random, weighted by a per-platform table; ShowADInter always uses the Android table.
 * IsInterADEnable and IsVideoADEnable are separate dice rolls against R_inter and R_video. The
 * show and remove methods return early once ad_removed is true, which SaveAdRemove sets and stores
 * in PlayerPrefs.
 */
using System;
using UnityEngine;

public class AdsManager
{
	/// <summary>
	/// Runs only from the instance getter. A missing AD_REMOVED key is written as 0 so later
	/// launches find it; any stored value above 0 reads as removed.
	/// </summary>
	private AdsManager()
	{
		bannerActive = false;
		AdBridge.instance.Init_AD_GDT();
		AdBridge.instance.Init_AD_Vungle();
		AdBridge.instance.Init_AD_Chartboost();
		AdBridge.instance.Init_ApplovInter();
		Admob.instance.Init(AdUnitCode.ADMOB_BANNER_ID, AdUnitCode.ADMOB_INTER_ID);
		IronSource.Agent.init(AdUnitCode.IRONSRC_APP_KEY, new string[]{IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL});
		if (!PlayerPrefs.HasKey(AdsManager.AD_REMOVED))
		{
			PlayerPrefs.SetInt(AdsManager.AD_REMOVED, 0);
			this.ad_removed = false;
		}
		else
		{
			this.ad_removed = ((PlayerPrefs.GetInt(AdsManager.AD_REMOVED) <= 0) ? false : true);
		}
		if (this.ad_removed)
		{
			return;
		}
	}

	public bool bannerActive { get; private set; }

	public static AdsManager instance
	{
		get
		{
			// The first access builds the manager and then touches Common.instance, so Common's
			// constructor runs after the ad SDKs are initialized.
			if (AdsManager.adsInstance == null)
			{
				AdsManager.adsInstance = new AdsManager();
				_ = Common.instance;
			}
			return AdsManager.adsInstance;
		}
	}

	/// <summary>
	/// Stores 1 under AD_REMOVED, so the constructor restores ad_removed as true on later launches.
	/// </summary>
	public void SaveAdRemove()
	{
		PlayerPrefs.SetInt(AdsManager.AD_REMOVED, 1);
		this.ad_removed = true;
	}

	/// <summary>
	/// Sets the reference time that BannerActiveCheck measures from. If this is never called,
	/// bannerStartTime keeps DateTime's default value, so the wait has long passed and the first
	/// check shows the banner.
	/// </summary>
	public void StartBannerTime()
	{
		this.bannerStartTime = DateTime.Now;
	}

	/// <summary>
	/// Shows the banner once more than 5 seconds have passed since StartBannerTime. Once
	/// bannerActive is set, later calls do nothing.
	/// </summary>
	public void BannerActiveCheck(BannerAlign by)
	{
		if (this.ad_removed)
		{
			return;
		}
		if (!this.bannerActive)
		{
			if (DateTime.Now.Subtract(this.bannerStartTime).TotalSeconds > AdsManager.WAIT_BANNER_TIME)
			{
				this.bannerActive = true;
				this.ShowADBanner(by);
			}
		}
	}

	/// <summary>
	/// Draws 0..9999 and succeeds when the draw is at most R_inter, so R_inter works as a chance
	/// out of 10000. For example, R_inter 2500 gives 2501 winning draws, about 25%, and even 0
	/// still wins on a draw of 0. A success zeroes R_inter and interAdsCnt, and interLog keeps the
	/// last draw and threshold.
	/// </summary>
	public bool IsInterADEnable()
	{
		int rand = UnityEngine.Random.Range(0, 10000);
		this.interLog = "c-" + rand + ":" + this.R_inter;
		if (rand <= this.R_inter)
		{
			UnityEngine.Debug.LogFormat("show inter rand {0},R_inter {1}", rand, this.R_inter);
			this.ResetInterADCnt();
			return true;
		}
		UnityEngine.Debug.LogFormat("not show inter rand {0},R_inter {1}", rand, this.R_inter);
		return false;
	}

	private void ResetInterADCnt()
	{
		this.R_inter = 0f;
		this.interAdsCnt = 0;
	}

	/// <summary>
	/// Uses the same roll as IsInterADEnable, but against R_video; a success zeroes R_video and
	/// videoAdsCnt.
	/// </summary>
	public bool IsVideoADEnable()
	{
		int rand = UnityEngine.Random.Range(0, 10000);
		if (rand <= this.R_video)
		{
			UnityEngine.Debug.LogFormat("show video rand {0},R_inter {1}", rand, this.R_video);
			this.ResetVideoADCnt();
			return true;
		}
		UnityEngine.Debug.LogFormat("not show video rand {0},R_inter {1}", rand, this.R_video);
		return false;
	}

	private void ResetVideoADCnt()
	{
		this.R_video = 0;
		this.videoAdsCnt = 0;
	}

	/// <summary>
	/// Builds running totals of banner_dist_cn and returns the first type whose total exceeds a
	/// draw below the sum. Weights {40, 40} give totals {40, 80}, so a draw of 55 picks type 1.
	/// When isIphoneXDevice is true, weight 0 is zeroed in the field itself, so type 0 is never
	/// chosen again. If all weights are 0, Random.Range(0, 0) returns 0, nothing matches, and AdMob
	/// is returned.
	/// </summary>
	private AdBannerType GenBannerCN()
	{
		int banner_num = (int)AdBannerType.AD_BANNER_NUM;
		int[] randArray = new int[banner_num];
		int val_add = 0;
		if (AdBridge.instance.isIphoneXDevice())
		{
			this.banner_dist_cn[0] = 0;
		}
		for (int i = 0; i < banner_num; i++)
		{
			val_add += this.banner_dist_cn[i];
			randArray[i] = val_add;
		}
		int randAD = UnityEngine.Random.Range(0, val_add);
		UnityEngine.Debug.LogFormat("banner rand ad = {0} val_add = {1}", randAD, val_add);
		for (int j = 0; j < banner_num; j++)
		{
			if (randAD < randArray[j])
			{
				UnityEngine.Debug.LogFormat("banner gen ad type = {0}", (AdBannerType)j);
				return (AdBannerType)j;
			}
		}
		return AdBannerType.AD_BANNER_ADMOB;
	}

	/// <summary>
	/// Reports whether a network has an interstitial loaded. For AdMob and IronSource, a not-ready
	/// answer also starts a load, so polling doubles as caching; IronSource is asked again after
	/// its load call. Values outside the listed cases count as ready.
	/// </summary>
	private bool InterReady(AdInterType ad)
	{
		switch (ad)
		{
		case AdInterType.AD_INTER_GDT:
			return AdBridge.instance._gdtInterReady();
		case AdInterType.AD_INTER_ADMOB:
		{
			bool ready = Admob.instance.IsInsterstitialReady();
			UnityEngine.Debug.LogFormat("--admob inter real status {0}", ready);
			if (!ready)
			{
				Admob.instance.LoadInterstitial();
			}
			return ready;
		}
		case AdInterType.AD_INTER_CHARTBOOST:
			return AdBridge.instance.ChartboostInterReady();
		case AdInterType.AD_INTER_APPLOVIN:
			return AdBridge.instance._ApplovInterReady();
		case AdInterType.AD_INTER_IRONSRC:
			if (!IronSource.Agent.isInterstitialReady())
			{
				IronSource.Agent.loadInterstitial();
			}
			return IronSource.Agent.isInterstitialReady();
		case AdInterType.AD_INTER_VUNGLE:
			return AdBridge.instance.VungleInterReady();
		case AdInterType.AD_INTER_UNITY:
			return UnityEngine.Advertisements.Advertisement.IsReady("video");
		default:
			return true;
		}
	}

	private AdInterType GenInter(GenInterType genType)
	{
		int inter_num = (int)AdInterType.AD_INTER_NUM;
		int[] randArray = new int[inter_num];
		int val_add = 0;
		int[] readyArray = new int[inter_num];
		int ready_num = 0;
		int[] inter_dist;
		switch (genType)
		{
		case GenInterType.GEN_IOS_CN:
			inter_dist = this.inter_dist_cn;
			break;
		case GenInterType.GEN_IOS_EN:
			inter_dist = this.inter_dist_en;
			break;
		case GenInterType.GEN_ANDROID:
			inter_dist = this.inter_dist_android;
			break;
		default:
			return AdInterType.AD_INTER_NONE;
		}
		// Cleared here so that InterLog shows one digit per network from this call only: 1 for
		// ready, 0 for not.
		this.inter_ready_log = string.Empty;
		// AdInterType values 0..6 index the weight tables directly. Adding a network means growing
		// AD_INTER_NUM, all three tables and InterReady together.
		for (int i = 0; i < inter_num; i++)
		{
			if (this.InterReady((AdInterType)i))
			{
				readyArray[ready_num++] = i;
				this.inter_ready_log += "1";
				UnityEngine.Debug.LogFormat("inter {0} ready!", (AdInterType)i);
			}
			else
			{
				UnityEngine.Debug.LogFormat("inter {0} NOT ready!", (AdInterType)i);
				this.inter_ready_log += "0";
			}
		}
		UnityEngine.Debug.LogFormat("ready count = {0}", ready_num);
		// Sums running totals over ready networks only. With the Android table and networks 1, 3
		// and 4 ready, the totals are 30, 30 and 60, so a draw of 45 passes the first two and
		// picks 4. A ready network with weight 0 adds nothing, so it can never win. With none
		// ready the sum is 0, the draw is 0, and AD_INTER_NONE is returned.
		for (int j = 0; j < ready_num; j++)
		{
			val_add += inter_dist[readyArray[j]];
			randArray[j] = val_add;
		}
		int randAD = UnityEngine.Random.Range(0, val_add);
		UnityEngine.Debug.LogFormat("inter rand ad = {0} val_add = {1}", randAD, val_add);
		for (int k = 0; k < ready_num; k++)
		{
			if (randAD < randArray[k] && readyArray[k] < inter_num)
			{
				UnityEngine.Debug.LogFormat("inter gen ad type = {0}", (AdInterType)readyArray[k]);
				return (AdInterType)readyArray[k];
			}
		}
		return AdInterType.AD_INTER_NONE;
	}

	public void ShowADBanner(BannerAlign by)
	{
		if (this.ad_removed)
		{
			UnityEngine.Debug.Log("--ad removed, no banner show");
			Admob.instance.HideBanner();
			return;
		}
		UnityEngine.Debug.Log("--ad not removed ,banner show");
		int bannerY = 0;
		if (by == BannerAlign.BOTTOM_Y_0)
		{
			bannerY = 0;
		}
		else if (by == BannerAlign.BOTTOM_Y_15)
		{
			bannerY = -15;
		}
		if (AdBridge.instance.isIphoneXDevice())
		{
			bannerY = -25;
		}
		UnityEngine.Debug.LogFormat("--screen width {0}", Screen.width);
		Admob.instance.ShowBanner();
	}

	public void ShowADInter()
	{
		if (this.ad_removed)
		{
			return;
		}
		this.currInter = this.GenInter(GenInterType.GEN_ANDROID);
		this.inter_gen_log = (1 + (int)this.currInter).ToString();
		if (this.currInter != AdInterType.AD_INTER_NONE)
		{
			TrackEvent.TrackInterShow(this.currInter);
		}
		// AD_INTER_NONE matches no case, so nothing is shown; inter_gen_log keeps the chosen value
		// plus one for InterLog.
		switch (this.currInter)
		{
		case AdInterType.AD_INTER_GDT:
			AdBridge.instance.Show_Inter_GDT();
			break;
		case AdInterType.AD_INTER_ADMOB:
		{
			// The readiness check itself requests a load when AdMob is not ready, so this call
			// shows nothing and a later call may succeed.
			if (this.InterReady(AdInterType.AD_INTER_ADMOB))
			{
				UnityEngine.Debug.Log("admob inter ready to show!");
				Admob.instance.ShowInterstitial();
			}
			else
			{
				UnityEngine.Debug.Log("admob inter ready to load!");
				Admob.instance.LoadInterstitial();
			}
			break;
		}
		case AdInterType.AD_INTER_CHARTBOOST:
			AdBridge.instance.ShowChartboostInter();
			break;
		case AdInterType.AD_INTER_APPLOVIN:
			AdBridge.instance.ShowApplovInter();
			break;
		case AdInterType.AD_INTER_IRONSRC:
			IronSource.Agent.showInterstitial();
			break;
		case AdInterType.AD_INTER_VUNGLE:
			AdBridge.instance.VungleInterShow();
			break;
		case AdInterType.AD_INTER_UNITY:
			UnityEngine.Advertisements.Advertisement.Show("video");
			break;
		}
	}

	/// <summary>
	/// Does nothing once ads are removed.
	/// </summary>
	public void RemoveADBanner()
	{
		if (this.ad_removed)
		{
			return;
		}
		AdBridge.instance.Remove_Banner_GDT();
		Admob.instance.HideBanner();
	}

	/// <summary>
	/// Joins the ready digits and the chosen code with a colon, for example "0110101:5".
	/// </summary>
	public string InterLog()
	{
		return this.inter_ready_log + ":" + this.inter_gen_log;
	}

	/// <summary>
	/// Returns true as soon as one network is ready; networks after it are not polled, so their
	/// load requests are not started.
	/// </summary>
	public bool IsInterReady()
	{
		for (int i = 0; i < (int)AdInterType.AD_INTER_NUM; i++)
		{
			if (this.InterReady((AdInterType)i))
			{
				return true;
			}
		}
		return false;
	}

	private static AdsManager adsInstance;

	private DateTime bannerStartTime;

	public const int WAIT_BANNER_TIME = 5;

	private AdBannerType currBanner;

	private AdInterType currInter;

	public bool ad_removed;

	public const string AD_REMOVED = "AdRemoved";

	public int videoAdsCnt;

	public int R_video;

	public int interAdsCnt;

	public float R_inter;

	public string interLog;

	public const int VIDEO_AD_STEP = 34;

	public const int INTER_AD_STEP = 10;

	public const int INTER_AD_BOUNDARY_SCORE = 20;

	private int[] banner_dist_cn = new int[]
	{
		40,
		40
	};

	private int[] inter_dist_cn = new int[]
	{
		30,
		30,
		30,
		30,
		30,
		30,
		30
	};

	private int[] inter_dist_en = new int[]
	{
		0,
		30,
		30,
		30,
		30,
		30,
		30
	};

	private int[] inter_dist_android = new int[]
	{
		0,
		30,
		30,
		0,
		30,
		0,
		30
	};

	private string inter_ready_log;

	private string inter_gen_log;
}
