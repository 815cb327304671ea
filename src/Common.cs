/*
 * A lazily created singleton whose constructor runs Init_Store; its one working query is the
 * device language check.
 */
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
	/// Asks Android's default Locale for its language name in US English through JNI, and returns 1
	/// for "Chinese" and 0 otherwise. AndroidJavaClass works only in an Android player.
	/// </summary>
	public int isChineseLanguge()
	{
		AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
		AndroidJavaObject usLocale = localeClass.GetStatic<AndroidJavaObject>("US");
		string displayLanguage = defaultLocale.Call<string>("getDisplayLanguage", usLocale);
		if (displayLanguage.Equals("Chinese"))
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
