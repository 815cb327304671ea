/*
 * Holds static values shared by all scripts, which persist across scene loads.
 */
using UnityEngine;

public class GlobalValue : MonoBehaviour
{
    public static int currentLevel;
    public static float BoarderPosX;
    public static float BoarderPosY;
    public static bool isIphoneX;
    public static bool isIPadScreen;
    /// <summary>
    /// The default of true is overwritten by LanguageManager.Awake.
    /// </summary>
    public static bool isChinese = true;
    public static bool Inter_Flag;
}
