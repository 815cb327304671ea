/*
 * Small static helpers: writing numbered PlayerPrefs keys, a DOTween scale pop from a fixed start
 * size, and linear searches of int arrays.
 */
using DG.Tweening;
using UnityEngine;

public class StaticMethod
{
    public static void SetPlayerPrefs(string type,int num,int status)
    {
        // The key is the type followed by the number, e.g. "PassedLevel" and 3 give
        // "PassedLevel3".
        PlayerPrefs.SetInt(type+num, status);
    }

    public static void UiAnimation(GameObject uiobj,float time,float scalesize,float originsize)
    {
        uiobj.transform.localScale = Vector3.one * originsize;
        uiobj.transform.DOScale(scalesize, time);
    }

    public static bool ContainKey(int[] array,int num)
    {
        foreach(int i in array)
        {
            if(i == num)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gives the first matching index, or -1 when the value is absent or the array is empty.
    /// </summary>
    public static int ReturnNum(int[] array, int num)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if(array[i]==num)
            {
                return i;
            }
        }
        return -1;
    }
}
