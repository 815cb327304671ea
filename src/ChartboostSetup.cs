/*
 * Adds the Chartboost component to its object, subscribes to rewarded-video events once per
 * process, and in Start requests a rewarded video and an interstitial for the home screen if none
 * is cached. The handlers hide VideoAD's loading overlay on completion, failure or dismissal, and
 * run its reward callback on close after a completed view.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

public class ChartboostSetup : MonoBehaviour
{
	public static ChartboostSetup instance { get; private set; }

	private void Awake()
	{
		// Every Awake replaces instance and adds another Chartboost component. The static isSetup
		// limits subscription to the first instance, so events always reach that instance's
		// handlers and its chartComplete.
		ChartboostSetup.instance = this;
		UnityEngine.Debug.Log("--chartboost ready to setup");
		base.gameObject.AddComponent<Chartboost>();
		if (!ChartboostSetup.isSetup)
		{
			this.chartboostSetup();
			ChartboostSetup.isSetup = true;
		}
	}

	private void Start()
	{
		// Each check asks for a cache only when nothing is held at HomeScreen, so each Start
		// requests just what is missing.
		if (!Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
		{
			UnityEngine.Debug.Log("--chartboost video is NOT ready");
			Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
		}
		if (!Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			UnityEngine.Debug.Log("--chartboost inter is NOT ready");
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		}
	}

	private void chartboostSetup()
	{
		UnityEngine.Debug.Log("--chartboost setup");
		Chartboost.didFailToLoadRewardedVideo += this.didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += this.didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += this.didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += this.didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += this.didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo += this.didCompleteRewardedVideo;
	}

	private void didInitialize(bool status)
	{
		UnityEngine.Debug.Log(string.Format("chartboost:didInitialize: {0}", status));
	}

	/// <summary>
	/// Completion hides loading and marks chartComplete; the reward callback runs on close, and
	/// only after a completion.
	/// </summary>
	private void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		VideoAD.instance.LoadingInactive();
		UnityEngine.Debug.Log(string.Format("chartboost:didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		this.chartComplete = true;
	}

	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		// Failure and dismissal only hide the loading overlay; chartComplete is left as it is and
		// no reward is given.
		VideoAD.instance.LoadingInactive();
		UnityEngine.Debug.Log(string.Format("chartboost:didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}

	private void didDismissRewardedVideo(CBLocation location)
	{
		VideoAD.instance.LoadingInactive();
		UnityEngine.Debug.Log("chartboost:didDismissRewardedVideo: " + location);
	}

	private void didCloseRewardedVideo(CBLocation location)
	{
		UnityEngine.Debug.Log("chartboost:didCloseRewardedVideo: " + location);
		// Re-caches before the reward callback so the next video loads meanwhile. Only a video
		// watched to the end rewards.
		Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
		if (this.chartComplete)
		{
			this.chartComplete = false;
			VideoAD.instance.RewardedVideoCallback();
		}
	}

	private void didClickRewardedVideo(CBLocation location)
	{
		UnityEngine.Debug.Log("chartboost:didClickRewardedVideo: " + location);
	}

	private void didCacheRewardedVideo(CBLocation location)
	{
		UnityEngine.Debug.Log("chartboost:didCacheRewardedVideo: " + location);
	}

	private static bool isSetup = false;

	/// <summary>
	/// Set on completion and cleared when the close handler consumes it, so one completed view pays
	/// out once.
	/// </summary>
	private bool chartComplete;
}
