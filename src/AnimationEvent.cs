/*
 * Toggles whether the three assigned menu buttons (start, setting, character) accept clicks: one
 * public method disables all three, the other re-enables them, and each logs a message when
 * called.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnimationEvent : MonoBehaviour
{

    public Button startbtn;
    public Button settingbtn;
    public Button characterbtn;

    public void DisActiveButton()
    {
        print("Disactive button successfully");
        startbtn.interactable = false;
        settingbtn.interactable = false;
        characterbtn.interactable = false;
    }
    public void ActiveButton()
    {
        print("active button successfully");
        startbtn.interactable = true;
        settingbtn.interactable = true;
        characterbtn.interactable = true;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
