/*
 * Scene-level purchase front end that forwards buys to IAPInternal and hides its remove-ads and
 * restore buttons once ads are removed. Each instance numbers itself in Awake, and instance looks
 * one up by the object name "IAP". A successful remove-ads purchase runs remove_ads_success_cb,
 * which updates AdsManager, shows a tip, and sets the static Check flag that Update consumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP : MonoBehaviour
{
	private void Awake()
	{
		// Reads IAPInternal.instance so that its getter has run before any buy call.
		IAPInternal instance = IAPInternal.instance;
		this.nameIndex = IAP.iapCount++;
		Debug.LogFormat("--init iap object {0}", new object[]
		{
			this.nameIndex
		});
	}

	public static IAP instance
	{
		get
		{
			// Returns the component on whatever object is named "IAP", which is not necessarily
			// the newest instance; returns null when no such object exists.
			GameObject gameObject = GameObject.Find("IAP");
			if (gameObject != null)
			{
				IAP component = gameObject.GetComponent<IAP>();
				Debug.LogFormat("--current iap object {0}", new object[]
				{
					component.nameIndex
				});
				return component;
			}
			return null;
		}
	}

	public int nameIndex { get; private set; }

	private void Start()
	{
		if (AdsManager.instance.ad_removed)
		{
			if (this.buyCompleteCallBack != null)
			{
				this.buyCompleteCallBack.Invoke();
			}
			if (this.removeADButton != null)
			{
				this.removeADButton.gameObject.SetActive(false);
			}
			if (this.restoreButton != null)
			{
				this.restoreButton.gameObject.SetActive(false);
			}
		}
	}

	private void Update()
	{
		// Check is static, so the first instance whose Update sees it clears it and hides its own
		// buttons; other instances keep theirs.
		if (IAP.Check)
		{
			IAP.Check = false;
			if (this.removeADButton != null)
			{
				this.removeADButton.gameObject.SetActive(false);
			}
			if (this.restoreButton != null)
			{
				this.restoreButton.gameObject.SetActive(false);
			}
		}
	}

	public void SetBuyComplete(BuyComplete callback)
	{
		IAPInternal.instance.SetBuyComplete(callback);
	}

	public void SetBuyFailed(BuyFailed callback)
	{
		IAPInternal.instance.SetBuyFailed(callback);
	}

	public void BuyItem(string productID)
	{
		BuyUICallback.instance.LoadingActive();
		IAPInternal.instance.BuyProductID(productID);
	}

	public void BuyRemoveAds(string productID)
	{
		BuyUICallback.instance.LoadingActive();
		// Both the remove-success hook and the buy-complete hook point at the same handler, so
		// either report from IAPInternal finishes the removal.
		IAPInternal.instance.SetRemoveSuccess(new RemoveAdSuccess(this.remove_ads_success_cb));
		IAPInternal.instance.SetBuyComplete(new BuyComplete(this.remove_ads_success_cb));
		IAPInternal.instance.BuyProductID(productID);
	}

	public void remove_ads_success_cb()
	{
		IAP.Check = true;
		BuyUICallback.instance.LoadingInactive();
		// RemoveADBanner must run before SaveAdRemove, because it returns early once ad_removed is
		// true.
		AdsManager.instance.RemoveADBanner();
		AdsManager.instance.SaveAdRemove();
		// Picks the tip text from the locale check.
		if (Common.instance.isChineseLanguge() == 0)
		{
			BuyUICallback.instance.PopTip("success");
		}
		else
		{
			BuyUICallback.instance.PopTip("成功");
		}
		Debug.Log("--Pop Run");
		if (this.buyCompleteCallBack != null)
		{
			this.buyCompleteCallBack.Invoke();
		}
		if (this.removeADButton != null)
		{
			Debug.Log("IAP remove button ");
			this.removeADButton.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("remove button is null");
		}
		if (this.restoreButton != null)
		{
			this.restoreButton.gameObject.SetActive(false);
		}
	}

	private static int iapCount = 0;

	private static bool Check;

	public Button removeADButton;

	public Button restoreButton;

	private BuyComplete buyCompleteCallBack;

	private BuyFailed buyFailedCallBack;
}
