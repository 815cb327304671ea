/*
 * Video kinds 0 to 5; AD_VIDEO_NUM equals 6 and AD_VIDEO_NONE is -1.
 */
using UnityEngine;

public enum AdVideoType
{
	AD_VIDEO_UNITY = 0,
	AD_VIDEO_CHARTBOOST = 1,
	AD_VIDEO_VUNGLE = 2,
	AD_VIDEO_ADMOB = 3,
	AD_VIDEO_IRONSRC = 4,
	AD_VIDEO_APPLOVIN = 5,
	AD_VIDEO_NUM,
	AD_VIDEO_NONE = -1
}
