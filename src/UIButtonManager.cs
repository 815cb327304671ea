/*
 * Drives the main menu: it switches between the start, setting, level-choice and character
 * screens, fading each one in, and seeds first-run PlayerPrefs defaults and shared animation
 * assets in Awake. The character gift panel follows one sequence. Open plays a rewarded video,
 * whose success callback unlocks the character and then reveals Use and Cancel. Use flies a copy
 * of the portrait onto the main character and saves it as the chosen one, while Cancel only closes
 * the panel. The static callbacks take every object as a parameter, so they rely only on their
 * arguments and on the static arrays that Awake fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UIButtonManager : MonoBehaviour
{
    /// <summary>
    /// Twenty level numbers, one per character index: WatchVideoCallBack reads the entry at the
    /// clicked character's index to build its gift key, so index 3 writes the flag for level 20.
    /// </summary>
    public static int[] ShowGiftUILevelNums = { 1, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 84, 88, 92, 96 };

    public GameObject[] gifts = new GameObject[2];
    /// <summary>
    /// Filled in Awake from Resources clips Character1 to Character20; entry i is swapped into
    /// override controller i.
    /// </summary>
    public static AnimationClip[] characterclips = new AnimationClip[20];
    /// <summary>
    /// Entry i is loaded from the resource named i + 1 and plays characterclips[i] in place of its
    /// Character1 clip; MoveCharatcer assigns these by character index.
    /// </summary>
    public static AnimatorOverrideController[] animatorOverrideControllers = new AnimatorOverrideController[20];
    /// <summary>
    /// Gift1 and Gift2 controllers: index 0 is loaded whenever the gift panel closes, index 1 when
    /// it opens.
    /// </summary>
    public static RuntimeAnimatorController[] giftAnimatorController = new RuntimeAnimatorController[2];
    public GameObject soundBtns;
    public GameObject soundManager;
    /// <summary>
    /// Replaced in Start by one of four GameStart controllers chosen by screen type and language.
    /// </summary>
    public RuntimeAnimatorController gameStartUIAnimControllers = new RuntimeAnimatorController();
    public GameObject UseBtn;
    public GameObject openBtn;
    public GameObject characterBtnScrollRectObj;
    /// <summary>
    /// Both this and giftAnimator are cached at the end of Awake, so any instance method that uses
    /// them must run after Awake.
    /// </summary>
    private CharacterBtnScrollRect characterScrollRect;
    public GameObject GameStartUI;
    public GameObject SettingUI;
    public GameObject LevelChoiceUI;
    public GameObject CharacterUI;
    public GameObject movingImage;//移动的小人
    private Animator giftAnimator;

    /// <summary>
    /// Set in Awake, so a later instance replaces the one returned by instance.
    /// </summary>
    private static UIButtonManager mInstance;

    public static UIButtonManager instance { get { return mInstance; } }

    public GameObject[] Mainbtns = new GameObject[2];

    /// <summary>
    /// Static flag read once in Start; when true, the menu opens straight onto level choice and the
    /// flag is cleared.
    /// </summary>
    public static bool isAllLevelPass = false;

    /// <summary>
    /// The static scroll-rect flags are reset here, and every preference key is written only when
    /// it is absent, so existing progress is never overwritten.
    /// </summary>
    public void Awake()
    {
        mInstance = this;
        Application.targetFrameRate = 60;
        LevelBtnScrollRect.isStarted = false;
        CharacterBtnScrollRect.isStarted = false;
        if (!PlayerPrefs.HasKey("FirstTimeToShowInter"))
        {
            PlayerPrefs.SetInt("FirstTimeToShowInter", 0);
        }
        if (!PlayerPrefs.HasKey("ShowInterTimer"))
        {
            PlayerPrefs.SetFloat("ShowInterTimer", 0.0f);
        }
        if (!PlayerPrefs.HasKey("ShowCommentUILevelPassCount"))
        {
            PlayerPrefs.SetInt("ShowCommentUILevelPassCount", 0);
        }
        if (!PlayerPrefs.HasKey("SoundStatus"))
        {
            PlayerPrefs.SetInt("SoundStatus", 1);
        }
        if (!PlayerPrefs.HasKey("LastChoseLevelCount"))
        {
            PlayerPrefs.SetInt("LastChoseLevelCount", 1);
        }
        if (!PlayerPrefs.HasKey("IsEnteredTHEENDLevel"))
        {
            PlayerPrefs.SetInt("IsEnteredTHEENDLevel", 0);
        }
        if (!PlayerPrefs.HasKey("lastChosenCharacterNum"))
        {
            PlayerPrefs.SetInt("lastChosenCharacterNum", 0);
        }
        // Character 0 starts unlocked and characters 1 to 19 locked; each key is checked as the
        // prefix followed by the index.
        for (int i = 0; i < 20; i++)
        {
            if (!PlayerPrefs.HasKey("UnlockCharacter" + i))
            {
                if (i < 1)
                {
                    StaticMethod.SetPlayerPrefs("UnlockCharacter", i, 1);
                }
                else
                {
                    StaticMethod.SetPlayerPrefs("UnlockCharacter", i, 0);
                }
            }
        }

        // Levels run from 1 to 100. Level 1 starts passed and its gift flag starts at 1; every
        // other listed gift level starts at 0 and every other level unpassed. Each level also gets
        // a failure counter of 0.
        for (int i = 1; i <= 100; i++)
        {
            if (StaticMethod.ContainKey(ShowGiftUILevelNums, i) && !PlayerPrefs.HasKey("IsShowedGiftUI" + i))
            {
                if (i == 1)
                {
                    StaticMethod.SetPlayerPrefs("IsShowedGiftUI", i, 1);
                }
                else
                {
                    StaticMethod.SetPlayerPrefs("IsShowedGiftUI", i, 0);
                }
            }
            if (!PlayerPrefs.HasKey("PassedLevel" + i))
            {
                if (i == 1)
                {
                    StaticMethod.SetPlayerPrefs("PassedLevel", i, 1);
                }
                else
                {
                    StaticMethod.SetPlayerPrefs("PassedLevel", i, 0);
                }

            }
            if (!PlayerPrefs.HasKey("FailedCountForEachLevel" + i))
            {
                StaticMethod.SetPlayerPrefs("FailedCountForEachLevel", i, 0);
            }
        }

        // The clips must load before the override loop below, because that loop assigns
        // characterclips[i] into each controller.
        for (int i = 0; i < characterclips.Length; i++)
        {
            characterclips[i] = Resources.Load("Animations/Animation/Character" + (i + 1), typeof(AnimationClip)) as AnimationClip;
        }
        for (int i = 0; i < giftAnimatorController.Length; i++)
        {
            giftAnimatorController[i] = Resources.Load("Animations/AnimationController/Gift" + (i + 1), typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
        }
        for (int i = 0; i < animatorOverrideControllers.Length; i++)
        {
            animatorOverrideControllers[i] = Resources.Load("Animations/AnimationController/" + (i + 1), typeof(AnimatorOverrideController)) as AnimatorOverrideController;
            // The key names the clip being replaced, so every override controller must be built on
            // a controller with a clip named Character1.
            animatorOverrideControllers[i]["Character1"] = characterclips[i];
        }
        // Stored value 1 means sound on: child 0 of soundBtns is shown, child 1 hidden, and every
        // AudioSource on soundManager's children is unmuted. Any other value does the reverse.
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            soundBtns.transform.GetChild(1).gameObject.SetActive(false);
            soundBtns.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < soundManager.transform.childCount; i++)
            {
                soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = false;
            }
        }
        else
        {
            soundBtns.transform.GetChild(1).gameObject.SetActive(true);
            soundBtns.transform.GetChild(0).gameObject.SetActive(false);
            for (int i = 0; i < soundManager.transform.childCount; i++)
            {
                soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
            }
        }
        // Every direct child of soundManager is expected to carry an AudioSource, and
        // characterScrollRect.giftUI an Animator.
        characterScrollRect = characterBtnScrollRectObj.GetComponent<CharacterBtnScrollRect>();
        giftAnimator = characterScrollRect.giftUI.GetComponent<Animator>();
    }
    /// <summary>
    /// Picks the start-screen animator (iPad versus other screens, Chinese versus English), nudges
    /// the main buttons for iPhone X, and handles the return-to-level-choice case.
    /// </summary>
    public void Start()
    {

        if (GlobalValue.isIPadScreen)
        {
            if (GlobalValue.isChinese)
            {
                gameStartUIAnimControllers = Resources.Load("Animations/AnimationController/GameStart_1", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            }
            else
            {
                gameStartUIAnimControllers = Resources.Load("Animations/AnimationController/GameStart_en_1", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            }
        }
        else
        {
            if (GlobalValue.isChinese)
            {
                gameStartUIAnimControllers = Resources.Load("Animations/AnimationController/GameStart", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            }
            else
            {
                gameStartUIAnimControllers = Resources.Load("Animations/AnimationController/GameStart_en", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            }
        }
        GameStartUI.transform.GetComponent<Animator>().runtimeAnimatorController = gameStartUIAnimControllers;
        // On iPhone X each main button moves 1 world unit left, keeping its y and z.
        if (GlobalValue.isIphoneX)
        {
            for (int i = 0; i < Mainbtns.Length; i++)
            {
                Mainbtns[i].transform.position = new Vector3(Mainbtns[i].transform.position.x - 1.0f, Mainbtns[i].transform.position.y, Mainbtns[i].transform.position.z);
            }
        }
        if (isAllLevelPass)
        {
            print(111);
            isAllLevelPass = false;
            GameStartUI.SetActive(false);
            LevelChoiceUI.SetActive(true);
            // Fades the level-choice canvas to alpha 1 over 2 seconds, starting from its current
            // alpha, and re-enables its first button only when the fade completes.
            DOTween.To(() => { return LevelChoiceUI.transform.GetComponent<CanvasGroup>().alpha; }, x => { LevelChoiceUI.transform.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 2.0f).SetEase(Ease.Linear).OnComplete(() => { LevelChoiceUI.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true; });
        }
    }



    public void Update()
    {
    }

    /// <summary>
    /// Plays the click sound and closes the gift panel without changing the chosen character.
    /// </summary>
    public void ClickCancelBtnInGiftUI()
    {//取消需要考虑是否解锁三选一
        SoundManager.instance.ButtonSource.Play();
        CancelBtnInGiftUICallBack(openBtn, UseBtn, characterScrollRect, gifts, giftAnimator, giftAnimatorController);

    }

    /// <summary>
    /// Restores Open as the visible button, hides panel child 1, then shrinks the panel to zero
    /// over 0.5 seconds. Only after that does it reset the gift animator to controller 0, hide the
    /// portrait, turn every gift image white and deactivate the panel.
    /// </summary>
    public static void CancelBtnInGiftUICallBack(GameObject openbtn, GameObject usebtn, CharacterBtnScrollRect characterscrollrect, GameObject[] _gifts, Animator giftanimator, RuntimeAnimatorController[] giftanimatorcontrollers)
    {
        openbtn.SetActive(true);
        usebtn.SetActive(false);
        characterscrollrect.giftUI.transform.GetChild(1).gameObject.SetActive(false);
        characterscrollrect.giftUI.transform.DOScale(0.0f, 0.5f).OnComplete(() =>
       {
           ReloadAnimatorController(0, true, giftanimator, giftanimatorcontrollers);
           characterscrollrect.curCharacterPic.transform.localScale = Vector3.zero;
           for (int i = 0; i < _gifts.Length; i++)
           {
               _gifts[i].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
           }
           characterscrollrect.giftUI.SetActive(false);
       });
    }

    /// <summary>
    /// Moves curobj onto mainobj's position over 1 second. When the move starts, curobj grows to
    /// 0.92 while mainobj shrinks to 0; once mainobj is hidden it gets override controller num and
    /// regrows to 0.75 over 0.5 seconds. curobj is destroyed 0.4 seconds after arriving.
    /// </summary>
    public static void MoveCharatcer(GameObject curobj, GameObject mainobj, int num)
    {
        curobj.transform.DOMove(mainobj.transform.position, 1.0f).OnStart(() =>
        {
            curobj.transform.DOScale(0.92f, 1.0f);
            mainobj.transform.DOScale(0.0f, 1.0f).OnComplete(() =>
            {
                mainobj.transform.DOScale(0.75f, 0.5f);
                // Nulling first makes the new override controller apply even if mainobj already
                // had one.
                mainobj.GetComponent<Animator>().runtimeAnimatorController = null;
                mainobj.GetComponent<Animator>().runtimeAnimatorController = animatorOverrideControllers[num];
            });
        }).OnComplete(() =>
        {
            Destroy(curobj, 0.4f);
        });
    }
    /// <summary>
    /// Closes the panel the same way as Cancel, but the gift at index 2 (reached only if the array
    /// has at least three entries) is tinted instead of white. It then flies a copy of the unlocked
    /// portrait to the main character and records that character as chosen.
    /// </summary>
    public static void UseBtnInGiftUICallBack(CharacterBtnScrollRect characterscrollrect, GameObject[] _gifts, GameObject movingimage, Animator giftanimator, RuntimeAnimatorController[] giftanimatorcontrollers, GameObject openbtn, GameObject usebtn)
    {
        characterscrollrect.giftUI.transform.DOScale(0.0f, 0.5f).OnComplete(() =>
        {
            ReloadAnimatorController(0, true, giftanimator, giftanimatorcontrollers);
            characterscrollrect.curCharacterPic.transform.localScale = Vector3.zero;
            for (int i = 0; i < _gifts.Length; i++)
            {
                if (i == 2)
                {
                    _gifts[i].GetComponent<Image>().color = new Color(0.55f, 0.647f, 0.815f, 1.0f);
                }
                else
                {
                    _gifts[i].GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
            }
            openbtn.SetActive(true);
            usebtn.SetActive(false);
            characterscrollrect.giftUI.SetActive(false);
        });
        // The copy is parented beside the scroll rect and starts at the locked button's position
        // at 0.3 scale. Its sprite uses curClickNum + 1, so character 0 asks CharacterManager for
        // sprite 1.
        GameObject tempmovingImage = Instantiate(movingimage);
        tempmovingImage.GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(characterscrollrect.curClickNum + 1);
        tempmovingImage.transform.SetParent(characterscrollrect.transform.parent);
        tempmovingImage.transform.position = characterscrollrect.curClickLockBtn.transform.position;
        tempmovingImage.transform.localScale = Vector3.one * 0.3f;
        MoveCharatcer(tempmovingImage, characterscrollrect.MainCharacterPic, characterscrollrect.curClickNum);
        // If no button has been picked yet in this scene, the stored index is used to find the
        // previously chosen button in characterItemBtnList.
        if (characterscrollrect.lastChosenBtn == null)
        {
            characterscrollrect.lastChosenBtn = characterscrollrect.characterItemBtnList[characterscrollrect.lastChosenBtnNum].gameObject;
        }
        // Child 2 of a character entry is its chosen marker: the old one is hidden before the new
        // one is shown.
        characterscrollrect.lastChosenBtn.transform.parent.GetChild(2).gameObject.SetActive(false);
        characterscrollrect.curUnlockCharacter.transform.GetChild(2).gameObject.SetActive(true);
        characterscrollrect.lastChosenBtn = characterscrollrect.curUnlockCharacter.transform.GetChild(0).gameObject;
        // The chosen index comes from the button object's name, so those names must be plain
        // integers or int.Parse throws.
        characterscrollrect.lastChosenBtnNum = int.Parse(characterscrollrect.lastChosenBtn.name);
        PlayerPrefs.SetInt("lastChosenCharacterNum", characterscrollrect.lastChosenBtnNum);
    }

    public void ClickUseBtnInGiftUI()
    {//三选一
        SoundManager.instance.ButtonSource.Play();
        UseBtnInGiftUICallBack(characterScrollRect, gifts, movingImage, giftAnimator, giftAnimatorController, openBtn, UseBtn);
        characterScrollRect.giftUI.transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets enabled from trigger, then swaps in animatorControllers[num]; callers pass 0 to close
    /// the gift panel and 1 to open it.
    /// </summary>
    public static void ReloadAnimatorController(int num, bool trigger, Animator ani, RuntimeAnimatorController[] animatorControllers)
    {
        ani.enabled = trigger;
        // Clearing the controller before assigning it means the Animator is built fresh from the
        // given controller, even when the same one is passed again.
        ani.runtimeAnimatorController = null;
        ani.runtimeAnimatorController = animatorControllers[num];
    }

    /// <summary>
    /// Starts the opening animation, shows the sprite for character num + 1 and blocks further Open
    /// clicks.
    /// </summary>
    public static void OpenBtnInGiftUICallBack(GameObject curCharacterPic, GameObject openbtn, GameObject usebtn, Animator giftanimator, RuntimeAnimatorController[] giftanimatorcontrollers, int num)
    {
        ReloadAnimatorController(1, true, giftanimator, giftanimatorcontrollers);
        curCharacterPic.GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(num + 1);
        openbtn.GetComponent<Button>().interactable = false;
    }
    /// <summary>
    /// Reduces the interstitial timer, then registers this object's success and failure callbacks
    /// before showing the video, so whichever result arrives is handled here.
    /// </summary>
    public void ClickOpenBtnInGiftUI()
    {
        SoundManager.instance.ButtonSource.Play();
        ADInterManager.instance.ReduceShowInterTimer();
        VideoAD.instance.SetRewardCallback(WatchVideoCallBackAtCharacterUIInMainUI);
        VideoAD.instance.SetFailCallback(VideoFailedCallBack);
        VideoAD.instance.ShowADVideo();
    }

    /// <summary>
    /// Shows a retry tip in Chinese or English according to GlobalValue.isChinese and hides the
    /// loading indicator.
    /// </summary>
    public void VideoFailedCallBack()
    {
        if (GlobalValue.isChinese == true)
        {
            BuyUICallback.instance.PopTip("再试一次");
        }
        else
        {
            BuyUICallback.instance.PopTip("Try Again");
        }
        BuyUICallback.instance.LoadingInactive();
    }

    /// <summary>
    /// Runs after a watched video: it hides Open and Cancel and starts the opening animation. The
    /// portrait grows after 1.5 seconds and the buttons return after 2 seconds, while the unlock is
    /// saved straight away.
    /// </summary>
    public void WatchVideoCallBackAtCharacterUIInMainUI()
    {
        // The cancel button is child 2 of the gift panel's child 5.
        GameObject tempCancelBtn = characterScrollRect.giftUI.transform.GetChild(5).GetChild(2).gameObject;
        OpenBtnInGiftUICallBack(characterScrollRect.curCharacterPic, openBtn, UseBtn, giftAnimator, giftAnimatorController, characterScrollRect.curClickNum);
        openBtn.SetActive(false);
        tempCancelBtn.SetActive(false);
        StartCoroutine(EnlargePic(1.5f, characterScrollRect.curCharacterPic));
        StartCoroutine(ShowBtn(2.0f, openBtn, UseBtn, tempCancelBtn));
        WatchVideoCallBack(characterScrollRect);
    }

    /// <summary>
    /// Swaps the clicked lock button for the unlocked entry and saves the unlock. The gift flag for
    /// that character's level from ShowGiftUILevelNums is set to 2, distinct from the 0 and 1
    /// seeded in Awake.
    /// </summary>
    public static void WatchVideoCallBack(CharacterBtnScrollRect characterbtnscrollrect)
    {
        SoundManager.instance.GiftSource.Play();
        characterbtnscrollrect.curClickLockBtn.SetActive(false);
        characterbtnscrollrect.curUnlockCharacter.SetActive(true);
        StaticMethod.SetPlayerPrefs("IsShowedGiftUI", ShowGiftUILevelNums[characterbtnscrollrect.curClickNum], 2);
        StaticMethod.SetPlayerPrefs("UnlockCharacter", characterbtnscrollrect.curClickNum, 1);
    }

    /// <summary>
    /// After the delay, the button group becomes invisible, Use replaces Open and Cancel comes
    /// back. Use and Cancel stay non-interactive until the group fades to alpha 1 over 2 seconds.
    /// </summary>
    IEnumerator ShowBtn(float time, GameObject openBtn, GameObject UseBtn, GameObject tempCancelBtn)
    {
        yield return new WaitForSeconds(time);
        openBtn.transform.parent.GetComponent<CanvasGroup>().alpha = 0.0f;
        // Open is re-enabled here while hidden, undoing OpenBtnInGiftUICallBack, so it works the
        // next time the panel opens.
        openBtn.GetComponent<Button>().interactable = true;
        UseBtn.GetComponent<Button>().interactable = false;
        tempCancelBtn.GetComponent<Button>().interactable = false;
        openBtn.SetActive(false);
        UseBtn.SetActive(true);
        tempCancelBtn.SetActive(true);
        DOTween.To(() => { return openBtn.transform.parent.GetComponent<CanvasGroup>().alpha; }, x => { openBtn.transform.parent.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 2.0f).SetEase(Ease.Linear).OnComplete(() => { UseBtn.GetComponent<Button>().interactable = true; tempCancelBtn.GetComponent<Button>().interactable = true; });
    }

    /// <summary>
    /// Waits, then scales obj to 1 over 1 second; the portrait starts at zero scale after each
    /// close.
    /// </summary>
    IEnumerator EnlargePic(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        obj.transform.DOScale(1.0f, 1.0f);
    }

    /// <summary>
    /// Static, so it does nothing until a MonoBehaviour passes it to StartCoroutine.
    /// </summary>
    public static IEnumerator DisableObj(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }


    /// <summary>
    /// Shows the character screen at alpha 0, marks and scrolls to the page of the last chosen
    /// character, then fades it in over 2 seconds.
    /// </summary>
    public void ClickCharacterUIBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = 0.0f;
        GameStartUI.SetActive(false);
        CharacterUI.SetActive(true);
        CharacterBtnScrollRect characterbtnscrollrect = CharacterUI.transform.GetChild(1).GetChild(0).GetComponent<CharacterBtnScrollRect>();
        // Eight characters per page; for example 9 gives page 1. Only page dots 0 to 2 are
        // updated.
        characterbtnscrollrect.curPageIndex = PlayerPrefs.GetInt("lastChosenCharacterNum") / 8;
        // The current page dot is opaque white and the other two are at 0.4 alpha.
        for (int i = 0; i < 3; i++)
        {
            if (i == characterbtnscrollrect.curPageIndex)
            {
                characterbtnscrollrect.spots.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                characterbtnscrollrect.spots.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
            }
        }
        characterbtnscrollrect.curPageIndex = PlayerPrefs.GetInt("lastChosenCharacterNum") / 8;
        // The jump to a page runs only once CharacterBtnScrollRect.isStarted is true; Awake clears
        // that flag.
        if (CharacterBtnScrollRect.isStarted)
        {
            characterbtnscrollrect.targetPagePos = characterbtnscrollrect.pageArray[characterbtnscrollrect.curPageIndex];
            characterbtnscrollrect.scrollRect.horizontalNormalizedPosition = characterbtnscrollrect.targetPagePos;
        }
        DOTween.To(() => { return CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha; }, x => { CharacterUI.transform.GetChild(1).GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 2.0f).SetEase(Ease.Linear);
    }


    public void ClickSettingBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        SettingUI.transform.GetComponent<CanvasGroup>().alpha = 0.0f;
        GameStartUI.SetActive(false);
        SettingUI.SetActive(true);
        DOTween.To(() => { return SettingUI.GetComponent<CanvasGroup>().alpha; }, x => { SettingUI.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 2.0f).SetEase(Ease.Linear);
    }
    //返回按钮
    public void ClickBackBtnInLevelChoiceUI()
    {
        SoundManager.instance.ButtonSource.Play();
        LevelChoiceUI.SetActive(false);
        GameStartUI.SetActive(true);
    }
    public void ClickBackBtnInSettingUI()
    {
        SoundManager.instance.ButtonSource.Play();
        SettingUI.SetActive(false);
        GameStartUI.SetActive(true);
    }
    public void ClickBackBtnInCharacterUI()
    {
        SoundManager.instance.ButtonSource.Play();
        CharacterUI.SetActive(false);
        GameStartUI.SetActive(true);
    }
    /// <summary>
    /// Opens level choice with its first button disabled until the 2-second fade ends. If the level
    /// scroll rect has started, it also resets the player icon and page to the last chosen level.
    /// </summary>
    public void ClickStartBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        LevelChoiceUI.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = false;
        if (LevelBtnScrollRect.isStarted)
        {
            LevelBtnScrollRect.instance.playerUI.GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(PlayerPrefs.GetInt("lastChosenCharacterNum") + 1);
            LevelBtnScrollRect.instance.playerUI.transform.position = LevelBtnScrollRect.instance.originPlayerUIPos;
            // Ten levels per page: last level 23 gives (23 - 1) / 10 = page 2, which sets both the
            // page text and the scroll position.
            LevelBtnScrollRect.instance.pageText.text = LevelBtnScrollRect.instance.pageTextStrings[(PlayerPrefs.GetInt("LastChoseLevelCount") - 1) / 10];
            LevelBtnScrollRect.instance.curPageIndex = (PlayerPrefs.GetInt("LastChoseLevelCount") - 1) / 10;
            LevelBtnScrollRect.instance.targetPagePos = LevelBtnScrollRect.instance.pageArray[LevelBtnScrollRect.instance.curPageIndex];
            LevelBtnScrollRect.instance.scrollRect.horizontalNormalizedPosition = LevelBtnScrollRect.instance.targetPagePos;
            // The player icon shows the chosen character's sprite, restarts at its origin and
            // glides to its target position over 2 seconds.
            LevelBtnScrollRect.instance.playerUI.transform.DOMove(LevelBtnScrollRect.instance.targetPlayerUIPos, 2.0f);
        }
        LevelChoiceUI.transform.GetComponent<CanvasGroup>().alpha = 0.0f;
        GameStartUI.SetActive(false);
        LevelChoiceUI.SetActive(true);
        DOTween.To(() => { return LevelChoiceUI.transform.GetComponent<CanvasGroup>().alpha; }, x => { LevelChoiceUI.transform.GetComponent<CanvasGroup>().alpha = x; }, 1.0f, 2.0f).SetEase(Ease.Linear).OnComplete(() => { LevelChoiceUI.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = true; });
    }

    /// <summary>
    /// Stores 1 (sound on), shows child 0, unmutes every source, then plays the click so it is
    /// heard after unmuting.
    /// </summary>
    public void ClickSoundOffBtn()
    {
        PlayerPrefs.SetInt("SoundStatus", 1);
        soundBtns.transform.GetChild(1).gameObject.SetActive(false);
        soundBtns.transform.GetChild(0).gameObject.SetActive(true);
        for (int i = 0; i < soundManager.transform.childCount; i++)
        {
            soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = false;
        }
        SoundManager.instance.ButtonSource.Play();
    }

    /// <summary>
    /// Stores 0 (sound off), shows child 1 and mutes every source; no click is played because all
    /// sources are now muted.
    /// </summary>
    public void ClickSoundOnBtn()
    {
        PlayerPrefs.SetInt("SoundStatus", 0);
        soundBtns.transform.GetChild(1).gameObject.SetActive(true);
        soundBtns.transform.GetChild(0).gameObject.SetActive(false);
        for (int i = 0; i < soundManager.transform.childCount; i++)
        {
            soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
        }
    }
}
