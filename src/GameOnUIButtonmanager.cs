/*
 * Drives the in-game scene's buttons and panels: pause, skip level, character picker, gift reveal,
 * sound toggle and rating prompt. Awake sizes the cameras, picks the control layout for the screen
 * type and decides whether the pause and character buttons should pulse. Update then tweens that
 * pulse. The public Click methods are button handlers; most play the button sound, change
 * PlayerPrefs or GlobalValue, and then reload GameOn or Main. Rewarded-video handlers only
 * register callbacks with VideoAD, and the gift reveal happens later in those callbacks through
 * UIButtonManager helpers and two delayed coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class GameOnUIButtonmanager : MonoBehaviour
{
    public Text enteredLevel;
    public GameObject PauseUI;
    public GameObject CommentUI;
    public GameObject SkipOverUI;
    public GameObject CharacterUI;
    public GameObject GiftUIInGameOn;
    public Button tipbtn;
    public Button pauseBtn;
    public Button characterBtn;

    public GameObject UseBtn;
    public GameObject openBtn;
    public GameObject movingImage;

    public GameObject characterBtnScrollRectObj;
    private CharacterBtnScrollRect characterScrollRect;
    private Animator giftAnimator;

    /// <summary>
    /// Starts false and becomes true only in ClickBcakBtnInCharacterUI, so the character panel
    /// jumps to the saved page only after it has been closed once.
    /// </summary>
    public bool isPlaying = false;


    public GameObject soundBtns;

    /// <summary>
    /// When true, Update keeps the pause and character buttons pulsing between scale 0.8 and 1.1.
    /// </summary>
    public bool needToShowCautionSymbol = false;

  
    /// <summary>
    /// Index 0 is the control layout used when GlobalValue.isIphoneX is set, and index 1 is the
    /// layout used otherwise.
    /// </summary>
    public GameObject[] controlbtns = new GameObject[2];

    public GameObject[] gifts = new GameObject[2];
    public GameObject[] UIbtns = new GameObject[2];

    public GameObject Cameras;
    static GameOnUIButtonmanager mInstance;
    public static GameOnUIButtonmanager instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;

        Application.targetFrameRate = 60;

        SetUpGameContent();

        // Counts gift levels from 0 to 100, skipping level 1, whose IsShowedGiftUI value is 1. A
        // gift opened in WatchVideoCallBackInPassedLevel is stored as 2, so it no longer counts.
        int totalCount = 0;
        for (int i = 0; i <= 100; i++)
        {
            if (StaticMethod.ContainKey(UIButtonManager.ShowGiftUILevelNums, i) && i != 1)
            {
                if(PlayerPrefs.GetInt("IsShowedGiftUI"+i) == 1)
                {
                    totalCount++;
                }
            }
        }

        if (totalCount != 0)
        {
            needToShowCautionSymbol = true;
        }
        else
        {
            needToShowCautionSymbol = false;
        }

        // Starting at 0.8 puts both buttons on an exact end value of the pulse, so the first
        // Update call can start a tween.
        if (needToShowCautionSymbol) {
            pauseBtn.transform.localScale = Vector3.one * 0.8f;
            characterBtn.transform.localScale = Vector3.one * 0.8f;
        }




        //////// failed times above specific times show tipbtn
        if (PlayerPrefs.GetInt("FailedCountForEachLevel" + GlobalValue.currentLevel) >= 10 && GlobalValue.currentLevel != 100
            && PlayerPrefs.GetInt("PassedLevel" + GlobalValue.currentLevel) != 2
            && PlayerPrefs.GetInt("PassedLevel" + (GlobalValue.currentLevel + 1)) == 0)
        {
            tipbtn.gameObject.SetActive(true);
        }



        if (GlobalValue.isIphoneX)
        {
            controlbtns[0].SetActive(true);
            controlbtns[1].SetActive(false);
            // Only these three nested buttons in the iPhone X layout get the repeat-press trigger,
            // so the child order under controlbtns[0] must stay fixed.
            controlbtns[0].transform.GetChild(0).GetChild(0).GetComponent<RepeatPressEventTrigger>().enabled = true;
            controlbtns[0].transform.GetChild(0).GetChild(1).GetComponent<RepeatPressEventTrigger>().enabled = true;
            controlbtns[0].transform.GetChild(1).GetChild(0).GetComponent<RepeatPressEventTrigger>().enabled = true;
            for (int i = 0; i < UIbtns.Length; i++)
            {
                // Moves each UI button 1.25 world units left, and the tip button moves 1 unit
                // right.
                UIbtns[i].transform.position = new Vector3(UIbtns[i].transform.position.x - 1.25f, UIbtns[i].transform.position.y, UIbtns[i].transform.position.z);
            }
            tipbtn.transform.position = new Vector3(tipbtn.transform.position.x + 1f, tipbtn.transform.position.y, tipbtn.transform.position.z);
            GlobalValue.BoarderPosX = 19.8f;
            GlobalValue.BoarderPosY = 10f;
        }
        else
        {
            controlbtns[0].SetActive(false);
            controlbtns[1].SetActive(true);
            // Every child of the default layout must have a RepeatPressEventTrigger, or
            // GetComponent returns null and the access fails.
            for (int i = 0; i < controlbtns[1].transform.childCount; i++)
            {
                controlbtns[1].transform.GetChild(i).GetComponent<RepeatPressEventTrigger>().enabled = true;
            }
            GlobalValue.BoarderPosX = 17.78667f;
            GlobalValue.BoarderPosY = 10f;
        }
        // Start later replaces this with the component on characterBtnScrollRectObj.
        characterScrollRect = CharacterUI.transform.GetChild(1).GetChild(0).GetComponent<CharacterBtnScrollRect>();
    }

    /// <summary>
    /// Widens the orthographic view on screens taller than 1334x750. With the default 10 for that
    /// ratio, a 1024x768 screen gives 0.75 / 0.5622 ≈ 1.334, so the size is about 13.34. Wider
    /// screens keep each camera's scene value. The first three children of Cameras must each hold a
    /// Camera.
    /// </summary>
    public void SetUpGameContent()
    {
        float currentDesignWidth = 1334f;
        float currentDesignHeigh = 750f;
        float currentOrthographicSize = 0f;
        float currentScreenWidth = 0f;
        float currentScreenHeigh = 0f;

        currentScreenWidth = Screen.width;
        currentScreenHeigh = Screen.height;
        float designScale = currentDesignHeigh / currentDesignWidth;
        float screenScale = currentScreenHeigh / currentScreenWidth;

        ///设置摄像机大小
        if (screenScale > designScale)
        {
            Cameras.transform.GetChild(0).GetComponent<Camera>().orthographicSize = (screenScale / designScale) * 10;
            Cameras.transform.GetChild(1).GetComponent<Camera>().orthographicSize = (screenScale / designScale) * 10;
            Cameras.transform.GetChild(2).GetComponent<Camera>().orthographicSize = (screenScale / designScale) * 10;
        }
    }


    // Use this for initialization
    void Start()
    {
        
        // SoundStatus 1 means sound on and shows child 0. Any other value, including an unset key,
        // shows child 1.
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            soundBtns.transform.GetChild(1).gameObject.SetActive(false);
            soundBtns.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            soundBtns.transform.GetChild(1).gameObject.SetActive(true);
            soundBtns.transform.GetChild(0).gameObject.SetActive(false);
        }


        characterScrollRect = characterBtnScrollRectObj.GetComponent<CharacterBtnScrollRect>();
        // Depends on the reassignment just above, so these two lines must stay in this order.
        giftAnimator = characterScrollRect.giftUI.GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        if (needToShowCautionSymbol)
        {
            // A tween is started only when the scale sits exactly on an end value. While a tween
            // runs, the scale is in between and no new tween is stacked. Once it lands on 0.8 or
            // 1.1, the next frame starts the reverse tween. Any other scale, such as 1, leaves the
            // button still.
            if(pauseBtn.transform.localScale.x == 1.1f)
            {
                pauseBtn.transform.DOScale(0.8f, 0.8f);
            }else if(pauseBtn.transform.localScale.x == 0.8f)
            {
                pauseBtn.transform.DOScale(1.1f, 0.8f);
            }

            if (characterBtn.transform.localScale.x == 1.1f)
            {
                characterBtn.transform.DOScale(0.8f, 0.8f);
            }
            else if (characterBtn.transform.localScale.x == 0.8f)
            {
                characterBtn.transform.DOScale(1.1f, 0.8f);
            }
        }
    }

    public void ClickTestPassBtn()
    {
        // Hands the level advance to the rotateController on LevelManager's victory key.
        LevelManager.instance._victoryKey.GetComponent<rotateController>().ChangeNextLevel();
    }

    //Click enterBtn
    public void ClickEnterBtn()
    {
        // int.Parse throws on non-numeric text before any scene load, and the number is not
        // range-checked.
        GlobalValue.currentLevel = int.Parse(enteredLevel.text);
        SceneManager.LoadScene("GameOn");
    }

    public void ClickContinueBtn()
    {
        SoundManager.instance.ButtonSource.Play();

        PauseUI.SetActive(true);
        StaticMethod.UiAnimation(PauseUI, 0.5f, 0f, 1f);
    }

    //Click CancelInSkipOver_UI
    public void ClickCancelBtnInSkipOver_UI()
    {
        SoundManager.instance.ButtonSource.Play();

        SkipOverUI.SetActive(true);
        StaticMethod.UiAnimation(SkipOverUI, 0.5f, 0f, 1f);      
    }

    public void ClickTipsBtn()
    {
        SoundManager.instance.ButtonSource.Play();


        SkipOverUI.SetActive(true);
        StaticMethod.UiAnimation(SkipOverUI, 0.5f, 1f, 0f);
    }


    ///// video failed callback

    void VideoFailedCallBack()
    {
        if (GlobalValue.isChinese)
        {
            BuyUICallback.instance.PopTip("再试一次");
        }
        else
        {
            BuyUICallback.instance.PopTip("Try Again");
        }
        BuyUICallback.instance.LoadingInactive();
    }
    //Click WactchVideoBtnInSkipOverUI
    public void ClickWactchVideoBtnInSkipOverUI()
    {
        SoundManager.instance.ButtonSource.Play();

        // The reward handler is registered with VideoAD, and the level skip only happens if
        // VideoAD calls it back.
        ADInterManager.instance.ReduceShowInterTimer();
        VideoAD.instance.SetRewardCallback(ClickWactchVideoBtnInSkipOverUICallBack);
        VideoAD.instance.SetFailCallback(VideoFailedCallBack);
        VideoAD.instance.ShowADVideo();
    }

    //Click WactchVideoBtnInSkipOverUICallBack
    void ClickWactchVideoBtnInSkipOverUICallBack()
    {
        // Skips the current level by advancing it. It marks the new level as reached with
        // PassedLevel 1 only if it was 0, so a higher saved value is kept. Level 101 is excluded
        // because it is past the last level, 100.
        GlobalValue.currentLevel += 1;
        if (PlayerPrefs.GetInt("PassedLevel" + GlobalValue.currentLevel) == 0 && GlobalValue.currentLevel != 101)
        {
            StaticMethod.SetPlayerPrefs("PassedLevel", GlobalValue.currentLevel, 1);
        }
        SceneManager.LoadScene("GameOn");
    }

    //Click PauseBtn
    public void ClickPauseBtn()
    {
        SoundManager.instance.ButtonSource.Play();

        PauseUI.SetActive(true);
        ADInterManager.instance.JudgeToShowInter();
        StaticMethod.UiAnimation(PauseUI, 0.5f, 1f, 0f);

    }

    //Click HomeBtn
    public void ClickHomeBtn()
    {
         // Removes the GameObject named SoundManager before Main loads, and no button sound is
         // played here.
         Destroy(GameObject.Find("SoundManager"));
        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("Main");

    }

    //Click CancleBtn
    public void ClickCancleBtnInGiftUiInGameOn()
    {
        SoundManager.instance.ButtonSource.Play();

        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("GameOn");

    }


    /// //////////////open characters  ui
    public void ClickCharacterUIBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        // Opening the picker stops the pulse and resets both buttons to scale 1.
        needToShowCautionSymbol = false;
        pauseBtn.transform.localScale = Vector3.one;
        characterBtn.transform.localScale = Vector3.one;
        CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 0;

        PauseUI.SetActive(false);
        CharacterUI.SetActive(true);

        CharacterBtnScrollRect tempScrollRect = CharacterUI.transform.GetChild(1).GetChild(0).GetComponent<CharacterBtnScrollRect>();
        // The saved character index is divided by 8 to get the picker page. For example, character
        // 13 gives 13 / 8 = 1, the second page.
        tempScrollRect.curPageIndex = PlayerPrefs.GetInt("lastChosenCharacterNum") / 8;
        tempScrollRect.giftUI.SetActive(false);
        tempScrollRect.curPageIndex = PlayerPrefs.GetInt("lastChosenCharacterNum") / 8;
        // Lights the dot for the current page at full alpha and dims the others to 0.4. The spots
        // object needs at least three children.
        for (int j = 0; j < 3; j++)
        {
            if (j == tempScrollRect.curPageIndex)
            {
                tempScrollRect.spots.transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);

            }
            else
            {
                tempScrollRect.spots.transform.GetChild(j).gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
            }
        }
        if (isPlaying)
        {
            tempScrollRect.targetPagePos = tempScrollRect.pageArray[tempScrollRect.curPageIndex];
            tempScrollRect.scrollRect.horizontalNormalizedPosition = tempScrollRect.targetPagePos;
        }
        // Fades the panel's CanvasGroup from the alpha 0 set above to 1 over 2 seconds.
        DOTween.To(
        () => { return CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha; 

        }, (x) =>
        {
            CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = x;

        }, 1, 2).SetEase(Ease.Linear);

    }


    //// Click RestartBtn
    public void ClickRestartBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        TrackEvent.Track("Normal_Enter", "Normal_Enter", GlobalValue.currentLevel.ToString());
        TrackEvent.Track("Refresh_Enter", "Refresh_Enter", GlobalValue.currentLevel.ToString());

        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("GameOn");
        print("Click Restart Btn");
    }


    //// Click NextLevelBtn
    public void ClickNextLevelBtn()
    {
        GlobalValue.currentLevel += 1;
        print("    GlobalValue.currentLevel is : " + GlobalValue.currentLevel);
      
        SceneManager.LoadScene("GameOn");
        print("Click next level Btn");
    }


    /// The following code in GameOn UI 
    public void ClickOpenGiftBtn()
    {
        SoundManager.instance.ButtonSource.Play();

        ADInterManager.instance.ReduceShowInterTimer();
        VideoAD.instance.SetRewardCallback(WatchVideoCallBackInCharacterUI);
        VideoAD.instance.SetFailCallback(VideoFailedCallBack);
        VideoAD.instance.ShowADVideo();
    }

    public void WatchVideoCallBackInCharacterUI()
    {
        // The pass text lives at a fixed child path inside the gift UI, so the hierarchy order
        // must not change.
        GameObject passTxt = characterScrollRect.giftUI.transform.GetChild(5).GetChild(2).gameObject;


        openBtn.SetActive(false);
        passTxt.SetActive(false);

        UIButtonManager.OpenBtnInGiftUICallBack(
            characterScrollRect.curCharacterPic,
            openBtn,
            UseBtn,
            giftAnimator,
            UIButtonManager.giftAnimatorController,
            characterScrollRect.curClickNum);

        // The picture grows after 1.5 s and the Use and cancel buttons appear after 2 s, so the
        // reveal animation plays first.
        StartCoroutine(EnlargePic(1.5f, characterScrollRect.curCharacterPic));
        StartCoroutine(ShowBtn(2f, openBtn, UseBtn, passTxt));

        UIButtonManager.WatchVideoCallBack(characterScrollRect);


    }



    /// <summary>
    /// Opens the gift offered after passing a level. The reward lands in
    /// WatchVideoCallBackInPassedLevel.
    /// </summary>
    public void ClickOpenGiftBtnInGameOn()
    {
        SoundManager.instance.ButtonSource.Play();

        ADInterManager.instance.ReduceShowInterTimer();
        VideoAD.instance.SetRewardCallback(WatchVideoCallBackInPassedLevel);
        VideoAD.instance.SetFailCallback(VideoFailedCallBack);
        VideoAD.instance.ShowADVideo();
        print("-------click open btn in game passed ");
    }


    public void WatchVideoCallBackInPassedLevel()
    {
        SoundManager.instance.GiftSource.Play();

        // Child 6 is the picture, and child 5 holds the open, use and pass-text objects at indices
        // 0, 1 and 2.
        GameObject curCharacterPic = GiftUIInGameOn.transform.GetChild(6).gameObject;
        GameObject openBtnInGameOn = GiftUIInGameOn.transform.GetChild(5).GetChild(0).gameObject;
        GameObject UseBtnInGameOn = GiftUIInGameOn.transform.GetChild(5).GetChild(1).gameObject;
        GameObject passTxt = GiftUIInGameOn.transform.GetChild(5).GetChild(2).gameObject;


        openBtnInGameOn.SetActive(false);
        passTxt.SetActive(false);

        UIButtonManager.OpenBtnInGiftUICallBack(
            curCharacterPic,
            openBtnInGameOn,
            UseBtnInGameOn,
            GiftUIInGameOn.GetComponent<Animator>(),
            UIButtonManager.giftAnimatorController,
            StaticMethod.ReturnNum(UIButtonManager.ShowGiftUILevelNums, GlobalValue.currentLevel - 1));

        StartCoroutine(EnlargePic(1.5f, curCharacterPic));
        StartCoroutine(ShowBtn(2f, openBtnInGameOn, UseBtnInGameOn, passTxt));

        // Stores 2 under the IsShowedGiftUI prefix for that level, which drops it from the
        // pending-gift count. The gift's character is also marked as unlocked.
        StaticMethod.SetPlayerPrefs("IsShowedGiftUI", GlobalValue.currentLevel - 1, 2);
        StaticMethod.SetPlayerPrefs("UnlockCharacter", StaticMethod.ReturnNum(UIButtonManager.ShowGiftUILevelNums, GlobalValue.currentLevel - 1), 1);

    }

    public void ClickUseBtnInGameOn()
    {
        SoundManager.instance.ButtonSource.Play();

        LevelManager.instance.isChangedScene = true;
        UIButtonManager.ReloadAnimatorController(0, true, GiftUIInGameOn.GetComponent<Animator>(), UIButtonManager.giftAnimatorController);
        // Makes the unlocked character the chosen one before GameOn reloads.
        PlayerPrefs.SetInt("lastChosenCharacterNum", StaticMethod.ReturnNum(UIButtonManager.ShowGiftUILevelNums, GlobalValue.currentLevel - 1));

        SceneManager.LoadScene("GameOn");

    }



    //Click BackBtnInCharacterUI
    public void ClickBcakBtnInCharacterUI()
    {
        SoundManager.instance.ButtonSource.Play();

        // From now on, reopening the picker scrolls straight to the saved page.
        isPlaying = true;
        // The sprite lookup takes the saved index plus one. For example, a saved 0 requests sprite
        // 1.
        LevelManager.instance._player.GetComponent<SpriteRenderer>().sprite = CharacterManager.GetSpriteSource(PlayerPrefs.GetInt("lastChosenCharacterNum") + 1);

        // Same pending-gift count as in Awake. The buttons are reset to scale 1 only when no gift
        // is left.
        int totalCount = 0;
        for (int i = 0; i <= 100; i++)
        {
            if (StaticMethod.ContainKey(UIButtonManager.ShowGiftUILevelNums, i) && i != 1)
            {
                if (PlayerPrefs.GetInt("IsShowedGiftUI" + i) == 1)
                {
                    totalCount++;
                }
            }
        }

        if (totalCount != 0)
        {
            needToShowCautionSymbol = true;
        }
        else
        {
            needToShowCautionSymbol = false;

            pauseBtn.transform.localScale = Vector3.one;
            characterBtn.transform.localScale = Vector3.one;
            print(111);
        }

        CharacterUI.SetActive(false);


        PauseUI.SetActive(true);



    }


    public void ClickCancelGiftBtn()
    {
        SoundManager.instance.ButtonSource.Play();

        UIButtonManager.CancelBtnInGiftUICallBack(openBtn, UseBtn, characterScrollRect, gifts, giftAnimator, UIButtonManager.giftAnimatorController);
    }



    public void ClickUseGiftBtn()
    {
        print("-------------click use btns");
        SoundManager.instance.ButtonSource.Play();

        UIButtonManager.UseBtnInGiftUICallBack(characterScrollRect, gifts, movingImage,
            giftAnimator, UIButtonManager.giftAnimatorController, openBtn, UseBtn);
        characterScrollRect.giftUI.transform.GetChild(1).gameObject.SetActive(false);

    }

    /// <summary>
    /// The openBtn and UseBtn parameters shadow the fields of the same names, so this acts on
    /// whichever objects are passed in. Callers pass the pass text as tempCancelBtn.
    /// </summary>
    IEnumerator ShowBtn(float time, GameObject openBtn, GameObject UseBtn, GameObject tempCancelBtn)
    {
        yield return new WaitForSeconds(time);
        // The parent group is hidden and swapped to show Use and cancel, then faded in over 2.5 s.
        // Both buttons stay non-interactable until the fade completes, so they cannot be pressed
        // mid-fade.
        openBtn.transform.parent.GetComponent<CanvasGroup>().alpha = 0;
        openBtn.GetComponent<Button>().interactable = true;
        UseBtn.GetComponent<Button>().interactable = false;
        tempCancelBtn.GetComponent<Button>().interactable = false;

        openBtn.SetActive(false);
        UseBtn.SetActive(true);
        tempCancelBtn.SetActive(true);

        DOTween.To
         (
        () => { return openBtn.transform.parent.GetComponent<CanvasGroup>().alpha; }, (x) =>
        {
            openBtn.transform.parent.GetComponent<CanvasGroup>().alpha = x;
        }, 1, 2.5f
         ).SetEase(Ease.Linear).OnComplete(() =>
         {
             UseBtn.GetComponent<Button>().interactable = true;
             tempCancelBtn.GetComponent<Button>().interactable = true;
         });

    }

    IEnumerator EnlargePic(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        obj.transform.DOScale(1, 1);
    }


    /////////////////   Click soundOffBtn
    public void ClickSoundOffBtn()
    {
        // This is the button shown while muted, so pressing it stores sound on and unmutes every
        // AudioSource child of the sound manager. The click sound plays after unmuting so it can
        // be heard.
        PlayerPrefs.SetInt("SoundStatus", 1);
        soundBtns.transform.GetChild(1).gameObject.SetActive(false);
        soundBtns.transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 0; i < UIButtonManager.instance.soundManager.transform.childCount; i++)
        {
            UIButtonManager.instance.soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = false;
        }
        SoundManager.instance.ButtonSource.Play();


    }

    //////////////Click  zSOundOnBtn

    public void ClickSoundOnBtn()
    {
        // Stores sound off and mutes every child source. No click sound is played because the
        // sources are already muted.
        PlayerPrefs.SetInt("SoundStatus", 0);
        soundBtns.transform.GetChild(1).gameObject.SetActive(true);
        soundBtns.transform.GetChild(0).gameObject.SetActive(false);
        for (int i = 0; i < UIButtonManager.instance.soundManager.transform.childCount; i++)
        {
            UIButtonManager.instance.soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
        }
       

    }

    //Click CancelBtnInCommentUI
    public void ClickCancelBtnInCommentUI()
    {
        SoundManager.instance.ButtonSource.Play();

        // Declining resets the prompt counter to 0, while ClickLikeBtnInCommentUI stores -1
        // instead.
        PlayerPrefs.SetInt("ShowCommentUILevelPassCount", 0);

        // After the end level, level 100, the game returns to Main with the level reset to 1 and
        // all levels flagged as passed. Otherwise GameOn reloads.
        if (PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 1 && GlobalValue.currentLevel == 100)
        {
            GlobalValue.currentLevel = 1;
            UIButtonManager.isAllLevelPass = true;
            LevelManager.instance.isChangedScene = true;
            SceneManager.LoadScene("Main");
        }
        else
        {
            LevelManager.instance.isChangedScene = true;
            SceneManager.LoadScene("GameOn");
        }
    }


    //Click LikeBtnInCommentUI
    public void ClickLikeBtnInCommentUI()
    {
        SoundManager.instance.ButtonSource.Play();

        Rate.instance.RateStar();
        PlayerPrefs.SetInt("ShowCommentUILevelPassCount", -1);

       if (PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 1 && GlobalValue.currentLevel == 100)
       {
            GlobalValue.currentLevel = 1;
            UIButtonManager.isAllLevelPass = true;
            LevelManager.instance.isChangedScene = true;
            SceneManager.LoadScene("Main");
        }
        else
        {
            LevelManager.instance.isChangedScene = true;
            SceneManager.LoadScene("GameOn");
        }

    }



}
