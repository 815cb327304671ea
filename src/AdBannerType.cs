/*
 * Banner kinds numbered 0 and 1; AD_BANNER_NUM follows as 2, their count.
 */
using UnityEngine;

public enum AdBannerType
{
	AD_BANNER_GDT = 0,
	AD_BANNER_ADMOB = 1,
    AD_BANNER_NUM
}
