/*
 * Colours the level background and sets its lights. Awake turns the inspector-filled hex string
 * arrays into one colour list per level. Start picks the list for GlobalValue.currentLevel and
 * uses its length (1 to 3) to choose which lights and materials are used. It then parses the hex
 * strings into Colors and assigns them to those materials.
 */
using UnityEngine; 
using System.Collections.Generic;
using System.Globalization;
using System;

public class BGCreater : MonoBehaviour {

	int curlevel;
	public Material [] bgMaterials = new Material[3];
	public Color [] colors = new Color[3];

	public GameObject [] lights = new GameObject[3];

	//判断关卡背景颜色个数
	public string[] singleHexColor = new string[100];
	public string[] doubleHexColor1 = new string[100];
	public string[] doubleHexColor2 = new string[100];
	
	public string[] tripleHexColor1 = new string[100];
	public string[] tripleHexColor2 = new string[100];
	public string[] tripleHexColor3 = new string[100];

	/// <summary>
	/// Slot 0 holds null so that entry i matches level i. This holds only while every earlier level
	/// has a non-empty entry in one of the three groups, because a level with all three first
	/// entries empty adds no list.
	/// </summary>
	public List<List<string>> levelColors = new List<List<string>> () ;

	public void SetMatFloat(float xoffset, float yoffset, float xscale, float yscale, float offset, Material material)
	{
		material.SetFloat("_UVXOffset" , xoffset);
		material.SetFloat("_UVYOffset" , yoffset);
		material.SetFloat("_UVXScale" , xscale);
		material.SetFloat("_UVYScale" , yscale);
		material.SetFloat("_Offset" , offset) ;
	}

	/// <summary>
	/// count is the level's colour count. 1 uses only the middle light and material 1. 2 uses the
	/// outer lights and materials 0 and 2. 3 uses all three with a larger scale and offset. Any
	/// other count changes nothing.
	/// </summary>
	public void AdjustLights(int count, GameObject [] _lights, Material[] bgmaterials)
	{
		switch (count) 
		{
			case 1:
				_lights[0].SetActive (false);
				_lights[1].SetActive (true);
				_lights[2].SetActive (false);
				SetMatFloat(-0.5f, -0.5f, -15, -15, -6.7f, bgmaterials[1]);
				break;
			
			case 2:
				_lights[0].SetActive (true);
				_lights[1].SetActive (false);
				_lights[2].SetActive (true);
				SetMatFloat(-0.5f, -0.5f, -15, -15, -6.7f, bgmaterials[2]);
				SetMatFloat(-0.5f, -0.5f, -15, -15, -6.7f, bgmaterials[0]);
				break;
			
			case 3:
				_lights[0].SetActive (true);
				_lights[1].SetActive (true);
				_lights[2].SetActive (true);
				SetMatFloat(-0.5f, -0.5f, -30, -30, -8f, bgmaterials[2]);
				SetMatFloat(-0.5f, -0.5f, -30, -30, -8f, bgmaterials[0]);
				SetMatFloat(-0.5f, -0.5f, -30, -30, -8f, bgmaterials[1]);
				break;
		}
	}

	public void Awake()
	{
		levelColors.Add (null);
		for (int i = 1; i <= 101; i++) 
		{
			List<string> tempcolorList = new List<string> ();
			// A single colour takes precedence over a double, and a double over a triple. Only the
			// first array of each group is checked for emptiness.
			if (singleHexColor [i] != String.Empty) {
				tempcolorList.Add (singleHexColor [i]);
				levelColors.Add (tempcolorList);
			} else if (doubleHexColor1 [i] != String.Empty) {
				tempcolorList.Add (doubleHexColor1 [i]);
				tempcolorList.Add (doubleHexColor2 [i]);
				levelColors.Add (tempcolorList);
			} else if (tripleHexColor1 [i] != String.Empty) {
				tempcolorList.Add (tripleHexColor1 [i]);
				tempcolorList.Add (tripleHexColor2 [i]);
				tempcolorList.Add (tripleHexColor3 [i]);
				levelColors.Add (tempcolorList);
			}
		}
	}

	/// <summary>
	/// Material slots match AdjustLights: one colour goes to the middle material, two go to the
	/// outer ones, and three map one-to-one. _colors must hold at least count entries.
	/// </summary>
	public void SetMatColor(Color [] _colors, Material[] bgmaterials, int count)
	{
		switch (count) 
		{
		case 1:
			bgmaterials [1].color = _colors [0];
			break;

		case 2:
			bgmaterials [0].color = _colors [0];
			bgmaterials [2].color = _colors [1];
			break;

		case 3:
			for (int i = 0; i < bgmaterials.Length; i++) 
			{
			bgmaterials [i].color = _colors [i];
			}
			break;
		}
	}

	/// <summary>
	/// Reads four hex pairs as red, green, blue and alpha, with no leading '#'. For example,
	/// "FF800080" gives (1, 0.502, 0, 0.502). Fewer than eight characters makes Substring throw,
	/// and a non-hex pair makes byte.Parse throw.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		byte a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		float red = r / 255f;
		float green = g / 255f;
		float blue = b / 255f;
		float alpha = a / 255f;
		return new Color (red, green, blue, alpha);
	}

	//返回的是一个 设置好颜色的颜色列表
	public Color [] GetColors(List<string> tempcolorList)
	{
		//创建一个与行数一样的颜色数组
		Color[] tempcolors = new Color[tempcolorList.Count];

		for(int i = 0; i < tempcolorList.Count; i++)
		{
			tempcolors [i] = HexToColor (tempcolorList[i]);
		}
		return tempcolors;
	}

	// Use this for initialization
	void Start () 
	{
		curlevel = GlobalValue.currentLevel;
		
		//1:更改材质颜色，2:更改灯光（启用或关闭）
		AdjustLights(levelColors[curlevel].Count, lights, bgMaterials);
		colors = GetColors(levelColors[curlevel]);
		SetMatColor(colors, bgMaterials, levelColors[curlevel].Count);
        
	}
}
