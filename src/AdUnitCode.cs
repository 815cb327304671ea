/// <summary>
/// Holds the ad network and analytics keys as compile-time constants; AdsManager passes the AdMob
/// and IronSource ones to their SDK initializers.
/// </summary>
public class AdUnitCode
{
	public const string UNITY_VIDEO_ID = "YOUR_UNITY_GAME_ID";

	public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";

	public const string ADMOB_INTER_ID = "YOUR_ADMOB_INTER_ID";

	public const string ADMOB_VIDEO_ID = "YOUR_ADMOB_VIDEO_ID";

	public const string IRONSRC_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

	public const string TALKINGDATA_APP_KEY = "YOUR_TALKINGDATA_APP_KEY";
}
