/*
 * Drives a three-page horizontal character picker. Start collects tagged children into lists,
 * wires click handlers for character buttons and locked gift buttons, and picks the starting page
 * from the saved selection. A page change comes from the next/previous buttons or from a touch
 * swipe longer than 150 pixels; each one moves curPageIndex, dims the old indicator dot, brightens
 * the new one and sets targetPagePos. While no touch is held, Update eases the ScrollRect's
 * horizontal normalized position toward targetPagePos. Choosing a character saves its index in
 * PlayerPrefs and passes a flying copy of its sprite to UIButtonManager.MoveCharatcer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CharacterBtnScrollRect : MonoBehaviour
{
    public GameObject NextPageBtn;
    public GameObject PreviousPageBtn;
    public GameObject backbtn;
    public GameObject MainCharacterPic;

    public GameObject curClickLockBtn;
    public GameObject curUnlockCharacter;
    public GameObject curCharacterPic;
    /// <summary>
    /// Parsed in the gift click handler from the name of a sibling object, so that name must be an
    /// integer string or int.Parse throws.
    /// </summary>
    public int curClickNum;

    public GameObject giftUI;

    public GameObject lastChosenBtn;
    public int lastChosenBtnNum;
    /// <summary>
    /// Screen x of the first touch when it began and when it ended; their difference decides
    /// whether a swipe turns the page.
    /// </summary>
    private float beginPosX;
    private float endPosX;
    /// <summary>
    /// Static, so it is shared by every instance, and this class never sets it back to false; once
    /// true, later instances skip the first-frame snap and ease from wherever the ScrollRect
    /// starts.
    /// </summary>
    public static bool isStarted;
    private bool isDraged;
    public UnityEngine.UI.ScrollRect scrollRect;

    public List<Transform> charactersList = new List<Transform>();
    public List<Transform> characterItemBtnList = new List<Transform>();
    public List<Transform> LockGiftItemBtnList = new List<Transform>();

    /// <summary>
    /// Start fills this with the normalized scroll positions 0, 0.5 and 1, one per page.
    /// </summary>
    public float[] pageArray = new float[3];
    public int curPageIndex = 0;
    Transform[] child;
    public float targetPagePos;
    public GameObject spots;

    /// <summary>
    /// 下一页按钮
    /// </summary>
    public void ClickNextPageBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        // On the last page nothing changes, but targetPagePos is still reassigned to that page's
        // position.
        if (curPageIndex == 2)
        {
            curPageIndex = 2;
        }
        else
        {
            // Indicator dots are children of spots in page order; alpha 0.4 dims a dot and 1
            // highlights it, and the new dot reuses the old dot's RGB.
            Color c = spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color;
            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.4f);
            curPageIndex++;
            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 1);
        }

        targetPagePos = pageArray[curPageIndex];
    }
    /// <summary>
    /// 上一页按钮
    /// </summary>
    public void ClickPreviousPageBtn()
    {
        SoundManager.instance.ButtonSource.Play();
        if (curPageIndex == 0)
        {
            curPageIndex = 0;
        }
        else
        {
            Color c = spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color;
            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.4f);
            curPageIndex--;
            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 1);
        }
        targetPagePos = pageArray[curPageIndex];
    }

    /// <summary>
    /// Swipes are handled by polling Input touches in Update, not through these drag callbacks.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// 单例
    /// </summary>
    private static CharacterBtnScrollRect mInstance;
    /// <summary>
    /// Returns the instance whose Awake ran last, or null before any Awake has run.
    /// </summary>
    public static CharacterBtnScrollRect instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Only 1 counts as true; any other value, including the 0 PlayerPrefs returns for a missing
    /// key, is false.
    /// </summary>
    public static bool IsCanBeOpenedGift(int trueorfalse)
    {
        if (trueorfalse == 1)
            return true;
        else
            return false;
    }

    // Use this for initialization
    void Start()
    {
        // A missing key yields 0, so the first run starts on character 0; the value must also be a
        // valid index into animatorOverrideControllers and characterItemBtnList.
        lastChosenBtnNum = PlayerPrefs.GetInt("lastChosenCharacterNum");
        MainCharacterPic.GetComponent<Animator>().runtimeAnimatorController = null;
        MainCharacterPic.GetComponent<Animator>().runtimeAnimatorController = UIButtonManager.animatorOverrideControllers[lastChosenBtnNum];
        // Passing true includes inactive children, so hidden locked items are collected too;
        // hierarchy order fixes which index each list entry gets.
        child = this.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in child)
        {
            if (item.tag == "CharacterItem")
            {
                charactersList.Add(item);
            }
            if (item.tag == "CharacterItemBtn")
            {
                characterItemBtnList.Add(item);
            }

            if (item.tag == "LockGiftItemBtn")
            {
                LockGiftItemBtnList.Add(item);
            }
        }


        // Child 2 of a button's parent is its selection marker; it is shown for the saved
        // character.
        characterItemBtnList[lastChosenBtnNum].parent.GetChild(2).gameObject.SetActive(true);

        //给LockGift的按钮加事件
        for (int i = 0; i < LockGiftItemBtnList.Count; i++)
        {
            // Gift button i is paired with ShowGiftUILevelNums[i]: it shows "LEVEL n" and starts
            // dimmed.
            LockGiftItemBtnList[i].GetChild(1).GetChild(0).GetComponent<Text>().text = "LEVEL " + UIButtonManager.ShowGiftUILevelNums[i];

            LockGiftItemBtnList[i].GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.35f);
            LockGiftItemBtnList[i].GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.45f);

            // Once the gift UI for that level has been shown, the icon and label are restored to
            // full alpha and the label reads "OPEN".
            if (PlayerPrefs.GetInt("IsShowedGiftUI" + UIButtonManager.ShowGiftUILevelNums[i]) == 1)
            {
                LockGiftItemBtnList[i].GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                LockGiftItemBtnList[i].GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 1);
                LockGiftItemBtnList[i].GetChild(1).GetChild(0).GetComponent<Text>().text = "OPEN";
            }

            // Only turns interactable on, using the icon alpha as the flag; a dimmed button keeps
            // whatever interactable state it already had.
            if (LockGiftItemBtnList[i].GetChild(0).GetChild(0).GetComponent<Image>().color.a == 1)
            {
                LockGiftItemBtnList[i].GetComponent<Button>().interactable = true;
            }
            LockGiftItemBtnList[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundManager.instance.ButtonSource.Play();
                // The clicked button is read from EventSystem.current.currentSelectedGameObject,
                // and related objects are reached by walking up and down from it.
                curClickNum = int.Parse(EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetChild(0).GetChild(0).name);
                curClickLockBtn = EventSystem.current.currentSelectedGameObject.transform.parent.gameObject;
                giftUI.SetActive(true);
                giftUI.transform.GetChild(1).gameObject.SetActive(true);
                // The gift UI grows to scale 1 over 0.5 seconds from whatever scale it had.
                giftUI.transform.DOScale(new Vector3(1, 1, 1), 0.5f);

                curUnlockCharacter = EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetChild(0).gameObject;

            });

        }


        for (int i = 0; i < charactersList.Count; i++)
        {
            // Sprite numbers are 1-based: item i gets Sprite/role/(i+1).
            charactersList[i].GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(i + 1);
        }

        //显示已经解锁的新人物
        for (int i = 0; i < characterItemBtnList.Count; i++)
        {
            // When UnlockCharacter{i} is 1, the item is shown and child 1 of its grandparent is
            // hidden.
            if (IsCanBeOpenedGift(PlayerPrefs.GetInt("UnlockCharacter" + i)) == true)//0代表已上锁  1代表已解锁
            {
                characterItemBtnList[i].parent.gameObject.SetActive(true);
                characterItemBtnList[i].parent.parent.GetChild(1).gameObject.SetActive(false);
            }

            //给CharacterItemBtn的按钮加响应事件
            characterItemBtnList[i].name = i.ToString();
            characterItemBtnList[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                SoundManager.instance.ButtonSource.Play();

                // On the first click after Start, the previously selected button is found from the
                // saved index.
                if (lastChosenBtn == null)
                {
                    lastChosenBtn = characterItemBtnList[lastChosenBtnNum].gameObject;
                }

                lastChosenBtn.transform.parent.GetChild(2).gameObject.SetActive(false);
                EventSystem.current.currentSelectedGameObject.transform.parent.GetChild(2).gameObject.SetActive(true);

                lastChosenBtn = EventSystem.current.currentSelectedGameObject;

                // For example, clicking the button named "5" saves 5 and the flying copy gets
                // sprite Sprite/role/6.
                lastChosenBtnNum = int.Parse(lastChosenBtn.name);

                PlayerPrefs.SetInt("lastChosenCharacterNum", lastChosenBtnNum);

                // The copy is parented to this object's parent and starts at the clicked button's
                // position at 0.3 scale.
                GameObject movingImage = Instantiate(UIButtonManager.instance.movingImage);
                movingImage.GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(lastChosenBtnNum + 1);

                movingImage.transform.SetParent(this.transform.parent);
                movingImage.transform.position = EventSystem.current.currentSelectedGameObject.transform.position;
                movingImage.transform.localScale = Vector3.one * 0.3f;
                UIButtonManager.MoveCharatcer(movingImage, MainCharacterPic, lastChosenBtnNum);
            });
        }

        scrollRect = this.GetComponent<ScrollRect>();

        // With three entries this yields 0, 0.5, 1.
        float pagePos = 0.0f;
        for (int i = 0; i < pageArray.Length; i++)
        {
            pageArray[i] = pagePos;
            pagePos = pagePos + 0.5f;
        }

        //存储最后选中的角色的页数
        targetPagePos = pageArray[PlayerPrefs.GetInt("lastChosenCharacterNum") / 8];

        if (GlobalValue.isIphoneX)
        {
            // When GlobalValue.isIphoneX is set, the back button moves 1.5 world units to the
            // right.
            backbtn.transform.position = new Vector3(backbtn.transform.position.x + 1.5f, backbtn.transform.position.y, backbtn.transform.position.z);
        }
    }


    /// <summary>
    /// 滑动角色物体
    /// </summary>
    // Update is called once per frame
    void Update()
    {
        // Only the first touch is read.
        if (Input.touchCount != 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isDraged = true;
                beginPosX = Input.GetTouch(0).position.x;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                endPosX = Input.GetTouch(0).position.x;
                isDraged = false;

                // A swipe is judged on horizontal distance alone: for example, begin 600 and end
                // 400 gives 200 > 150, and since begin > end it moves to the next page.
                float disX = Mathf.Abs(beginPosX - endPosX);

                if (beginPosX > endPosX)
                {
                    if (disX > 150)
                    {
                        if (curPageIndex == 2)
                        {
                            curPageIndex = 2;
                        }
                        else
                        {
                            Color c = spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color;
                            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.4f);
                            curPageIndex++;
                            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 1);
                        }
                    }
                }
                else
                {
                    if (disX > 150)
                    {
                        if (curPageIndex == 0)
                        {
                            curPageIndex = 0;
                        }
                        else
                        {
                            Color c = spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color;
                            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.4f);
                            curPageIndex--;
                            spots.transform.GetChild(curPageIndex).gameObject.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 1);
                        }
                    }
                }
                // Reassigned on every touch end, short taps included, so it always matches the
                // current page.
                targetPagePos = pageArray[curPageIndex];
                print("targetPagePos : " + targetPagePos);
            }
        }

        //实现滑动切换轨道
        if (isDraged == false)
        {
            // On the first free frame the scroll snaps straight to the saved page and curPageIndex
            // is set from the saved selection; the dot colors are not changed here.
            if (isStarted == false)
            {
                scrollRect.horizontalNormalizedPosition = targetPagePos;

                curPageIndex = ((PlayerPrefs.GetInt("lastChosenCharacterNum")) / 8);

                isStarted = true;
            }
            else
            {
                // Each frame closes 15% of the remaining gap, for example 0 toward 0.5 gives 0.075
                // after one frame, so the easing speed depends on frame rate.
                float pos = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetPagePos, 0.15f);
                scrollRect.horizontalNormalizedPosition = pos;
            }
        }

        // The page buttons' interactable state is refreshed every frame: Previous is off on page 0
        // and Next is off on page 2.
        if (curPageIndex == 0)
        {
            PreviousPageBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            PreviousPageBtn.GetComponent<Button>().interactable = true;
        }
        if (curPageIndex == 2)
        {
            NextPageBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            NextPageBtn.GetComponent<Button>().interactable = true;
        }
    }
}
