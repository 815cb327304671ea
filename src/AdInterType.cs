/*
 * Interstitial kinds numbered 0 to 6; AD_INTER_NUM is 7, their count, and AD_INTER_NONE is -1,
 * outside that range.
 */
using UnityEngine;

public enum AdInterType
{
    AD_INTER_GDT = 0,
    AD_INTER_ADMOB = 1,
    AD_INTER_CHARTBOOST = 2,
    AD_INTER_APPLOVIN = 3,
    AD_INTER_IRONSRC = 4,
    AD_INTER_VUNGLE = 5,
    AD_INTER_UNITY = 6,
	AD_INTER_NUM,
	AD_INTER_NONE = -1
}
