/*
 * Creates the ads singleton in Awake and shows a bottom banner in Start.
 */
using UnityEngine;

public class BannerShow : MonoBehaviour
{
	private void Awake()
	{
		_ = AdsManager.instance;
	}

	private void Start()
	{
		AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
	}
}
