using System;
using UnityEngine;

public class Common
{
	private Common()
	{
		this.Init_Store();
	}

	public static Common instance
	{
		get
		{
			if (Common.commonInstance == null)
			{
				Common.commonInstance = new Common();
			}
			return Common.commonInstance;
		}
	}

	/// <summary>
	/// The language name is rendered in US English, so the match does not depend on the device's
	/// own language. Returns 1 for "Chinese", else 0. Uses Android Java classes.
	/// </summary>
	public int isChineseLanguge()
	{
		string text = string.Empty;
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault", new object[0]);
		AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("US");
		text = androidJavaObject.Call<string>("getDisplayLanguage", new object[]
		{
			@static
		});
		if (text.Equals("Chinese"))
		{
			return 1;
		}
		return 0;
	}

	private void Init_Store()
	{
	}

	private static Common commonInstance;

	public bool logOpen;
}
