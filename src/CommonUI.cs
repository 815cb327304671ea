/*
 * UI helper that shows a loading object, loads a scene in the background, and maps 0..100 onto a
 * progress image's fill.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CommonUI : MonoBehaviour
{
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

	/// <summary>
	/// With activation held off, Unity's load progress stops at 0.9. The loop therefore waits for
	/// that point, gives one more frame, and then lets the scene switch in.
	/// </summary>
	private IEnumerator LoadNextLevelAsync(string sceneName)
	{
		AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
		op.allowSceneActivation = false;
		while (op.progress < 0.9f)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		op.allowSceneActivation = true;
		yield break;
	}

	/// <summary>
	/// The loading object is shown before the load starts and is not hidden by this class
	/// afterwards.
	/// </summary>
	public void LoadNextScene(string sceneName)
	{
		this.Loading.SetActive(true);
		base.StartCoroutine(this.LoadNextLevelAsync(sceneName));
	}

	protected void Start()
	{
		Button[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(Button)) as Button[];
		foreach (Button button in buttons)
		{
			UnityEngine.Debug.LogFormat("{0}", button.gameObject.name);
		}
	}

	public void LoadingActive()
	{
		this.Loading.SetActive(true);
	}

	public void LoadingInactive()
	{
		this.Loading.SetActive(false);
	}

	public Image loadImage;

	public GameObject Loading;
}
