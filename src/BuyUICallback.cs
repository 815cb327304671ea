/*
 * Drives a purchase loading overlay that hides itself after waitSeconds, plus a progress image and
 * a popup tip. instance is set in Start, so it is null to any caller before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyUICallback : MonoBehaviour
{
	public static BuyUICallback instance { get; private set; }

	/// <summary>
	/// Maps 0..100 onto the image's 0..1 fill and truncates on read, so a fill of 0.567 reads as
	/// 56.
	/// </summary>
	public int Value
	{
		get
		{
			if (this.loadImage != null)
			{
				return (int)(this.loadImage.fillAmount * 100f);
			}
			return 0;
		}
		set
		{
			if (this.loadImage != null)
			{
				this.loadImage.fillAmount = value / 100f;
			}
		}
	}

	private void Start()
	{
		BuyUICallback.instance = this;
	}

	private void Update()
	{
		// Counts down only while the value is positive, so a waitSeconds of 0 leaves the overlay
		// up until LoadingInactive is called.
		if (this.loadingActiveTime > 0f)
		{
			this.loadingActiveTime -= Time.deltaTime;
			if (this.loadingActiveTime <= 0f)
			{
				this.LoadingInactive();
			}
		}
	}

	public void PopTip(string tip)
	{
		this.popUp.text = tip;
		this.popUp.transform.parent.gameObject.SetActive(true);
	}

	public void LoadingActive()
	{
		this.loadingActiveTime = this.waitSeconds;
		this.Loading.SetActive(true);
	}

	public void LoadingInactive()
	{
		this.loadingActiveTime = 0f;
		this.Loading.SetActive(false);
	}

	public Image loadImage;

	public GameObject Loading;

	public Text popUp;

	public float waitSeconds;

	private float loadingActiveTime;
}
