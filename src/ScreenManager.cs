using UnityEngine;
using UnityEngine.UI;

public class ScreenManager : MonoBehaviour
{


    /// <summary>
    /// Design size 1134×640 (ratio about 1.77). Narrower screens, such as 4:3 at 1.33, match the
    /// canvas to width; wider ones match height.
    /// </summary>
    public void SetUpScreen()
    {
        float width = 1134f; //设计宽度
        float height = 640f; //设计高度
        float nowWidth = 0f;
        float nowHeight = 0f;
        float narrowScale = 0f;
        nowWidth = Screen.width;
        nowHeight = Screen.height;


        //默认宽高比
        float designRatio = width / height;
        //当前宽高比
        float nowRatio = nowWidth / nowHeight;
        float screenRatio = nowHeight / nowWidth;
        if (nowRatio < designRatio)
        {
            narrowScale = designRatio / nowRatio;
        }
        // Exact float comparison, so only sizes such as 1024×768, where height/width is exactly
        // 0.75, count as iPad. narrowScale is already nonzero then, so width matching is
        // unchanged.
        if (screenRatio == 0.75f) {

            GlobalValue.isIPadScreen = true;
            print("------- GlobalValue.isIPadScreen  is :  " + GlobalValue.isIPadScreen);
            narrowScale = 1;
        }

        var scaler = GameObject.FindGameObjectWithTag("Canvas").transform.GetComponent<CanvasScaler>();
        if (narrowScale == 0)
        {
            scaler.matchWidthOrHeight = 1;

        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }

    }


    // Use this for initialization
    void Awake()
	{
        SetUpScreen();


        //Screen size estimation
        if (Screen.width == 2436 && Screen.height == 1125
            || Screen.width == 1920 && Screen.height == 866)
        {
            GlobalValue.isIphoneX = true;
        }
	}
}
