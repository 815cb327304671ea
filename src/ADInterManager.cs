/*
 * Shows interstitial ads on a schedule: the first one at level 6, and after that whenever at least
 * 100 seconds have built up since the last one. Update adds frame time to _showInterTimer only
 * once the PlayerPrefs key FirstTimeToShowInter is 1. The timer is restored in Start and saved
 * periodically. JudgeToShowInter reads and writes the shared GlobalValue.Inter_Flag, and
 * ReduceShowInterTimer sets that flag to make the next eligible show be skipped.
 */
using UnityEngine;

public class ADInterManager : MonoBehaviour
{
    private static ADInterManager mInstance = null;

    public static ADInterManager instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Seconds since the last interstitial. It counts only after the first show, is restored from
    /// PlayerPrefs in Start, and is reset to 0 (and saved as 0) after each show.
    /// </summary>
    public float _showInterTimer = 0f;

    void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        _showInterTimer = PlayerPrefs.GetFloat("ShowInterTimer");

        if (PlayerPrefs.GetInt("FirstTimeToShowInter") == 1)
        {
            // The 10-second save only starts on a launch where the first interstitial had already
            // been shown. In the launch that first shows one, the timer still counts but is not
            // saved periodically.
            InvokeRepeating("SaveShowInterTimer", 0, 10);

        }

        DontDestroyOnLoad(gameObject);
    }

    void SaveShowInterTimer()
    {
        print("_showInterTimer : " + _showInterTimer);

        PlayerPrefs.SetFloat("ShowInterTimer", _showInterTimer);

    }

    public void ReduceShowInterTimer()
    {
        // Setting the flag makes the next JudgeToShowInter call past the 100-second mark clear it
        // instead of showing an ad.
        GlobalValue.Inter_Flag = true;
        print(" GlobalValue.Inter_Flag : " + GlobalValue.Inter_Flag);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("FirstTimeToShowInter") == 1)
        {
            _showInterTimer += Time.deltaTime;
        }
    }

    //开始游戏首次显示插屏
    public void JudgeToShowInter()
    {
        if (PlayerPrefs.GetInt("FirstTimeToShowInter") == 0 && GlobalValue.currentLevel == 6)
        {
            print("First Time To Show Inter");
            GlobalValue.Inter_Flag = true;
            AdsManager.instance.ShowADInter();

            PlayerPrefs.SetInt("FirstTimeToShowInter", 1);

            _showInterTimer = 0;
            PlayerPrefs.SetFloat("ShowInterTimer", 0);

        } else if (PlayerPrefs.GetInt("FirstTimeToShowInter") == 1 && GlobalValue.currentLevel != 101)
        {
            // For example, with the timer at 120 and the flag false, the ad shows and the timer
            // returns to 0. With the flag true, only the flag is cleared, so the next call at 100
            // or above shows the ad.
            if (_showInterTimer >= 100)
            {
                print("not the First Time To Show Inter");
                print("_showInterTimer : " + _showInterTimer);

                if (GlobalValue.Inter_Flag == false)
                {
                    GlobalValue.Inter_Flag = true;
                    AdsManager.instance.ShowADInter();

                    _showInterTimer = 0;
                    PlayerPrefs.SetFloat("ShowInterTimer", 0);

                } else
                {
                    GlobalValue.Inter_Flag = false;
                }

            }
            else
            {
                GlobalValue.Inter_Flag = false;
                print("_showInterTimer : " + _showInterTimer);
            }
        }
    }
}
