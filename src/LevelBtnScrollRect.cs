/*
 * Drives a ten-page level-select screen. Awake labels each tagged level button with its number,
 * styles it from a saved pass state and wires it to load the game scene. It also picks the
 * starting page and the spot the player icon slides to from the last chosen level. Page changes
 * come from the two arrow buttons or from single-finger swipes read in Update; every path changes
 * curPageIndex, runs the same shrink-and-regrow page-label animation and sets targetPagePos.
 * Update then snaps or tweens the ScrollRect toward targetPagePos, blocks the canvas group's input
 * while a swipe or page change is under way, and enables the arrow buttons by page bounds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LevelBtnScrollRect : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler{
    /// <summary>
    /// While true, Update adds frame time to time, so time holds how long the current touch has
    /// lasted; it is reset to zero when the touch ends.
    /// </summary>
    private bool startCountTime;
    /// <summary>
    /// Screen x where the touch began; compared with endPosX to get the swipe direction and length.
    /// </summary>
    private float beginPosX;
    /// <summary>
    /// Current touch x each frame, compared with startSlipingposX to detect a drag of 50 pixels or
    /// more.
    /// </summary>
    private float slipingposX;
    private float startSlipingposX;
    private float endPosX;
	public ScrollRect scrollRect;
    /// <summary>
    /// Zero-based page shown, kept in 0..9 by every path that changes it, matching the ten entries
    /// of pageTextStrings and pageArray.
    /// </summary>
    public int curPageIndex = 0;
    /// <summary>
    /// Swipe page changes need this to be true; the page animation sets it true when it finishes.
    /// </summary>
    public bool canMoveToNextPage = true;
    public string[] pageTextStrings = { "Ⅰ", "Ⅱ", "Ⅲ", "Ⅳ", "Ⅴ", "Ⅵ", "Ⅶ", "Ⅷ", "Ⅸ", "Ⅹ" };
	/// <summary>
	/// True from touch began to touch ended; while true, Update stops pulling the scroll view
	/// toward targetPagePos so the finger moves it freely.
	/// </summary>
	private bool isDraged = false;
	private float time = 0;
    [HideInInspector]
    public float[] pageArray = new float[10] ;
    private Transform[] child;
    public List<Transform> levelitem1List = new List<Transform>();
    public List<Transform> levelitem2List = new List<Transform>();
    public List<Transform> gridGroupList = new List<Transform>();
    /// <summary>
    /// Scroll position Update moves toward whenever no finger is down; always set from pageArray.
    /// </summary>
    public float targetPagePos = 0;

    public Vector3 originPlayerUIPos;
    public Vector3 targetPlayerUIPos;
    public Sprite[] frameSprites = new Sprite[3];
    public GameObject backbtn;
    public GameObject changePageBtns;

    public float playeruiPosY = 0f;//玩家图标指向的关卡高度
    public GameObject playerUI;
    public CanvasGroup canvasgroup;
    /// <summary>
    /// Static, so it outlives this component: the first Update without a touch snaps the scroll
    /// view instead of tweening it and sets this true, and while it stays true later instances skip
    /// the snap.
    /// </summary>
    public static bool isStarted = false;
    public Text pageText;
    static LevelBtnScrollRect mInstance;
    /// <summary>
    /// Returns the component whose Awake ran most recently; null before any Awake.
    /// </summary>
    public static LevelBtnScrollRect instance
    {
        get
        {
            return mInstance;
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
    }
    public void Awake()
	{
        mInstance = this;
        // Passing true includes inactive children, so buttons on hidden pages are collected too;
        // only items whose name matches their list index are set up further down.
        child = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in child)
        {
            if (item.tag == "LevelItem1")
            {
                levelitem1List.Add(item);
            }
            if (item.tag == "LevelItem2")
            {
                levelitem2List.Add(item);
            }
            if (item.tag == "GridGroup")
            {
                gridGroupList.Add(item);
            }
        }
        //适配指示箭头的高度
        if (GlobalValue.isIPadScreen)
        {
            playeruiPosY = -7.1f;
        }
        else {
            playeruiPosY = playerUI.transform.position.y;
        }
        // On iPhone X the two arrow buttons move 50 local units toward each other and the back
        // button moves 1 world unit right.
        if (GlobalValue.isIphoneX)
        {
            changePageBtns.transform.GetChild(0).localPosition = new Vector3(changePageBtns.transform.GetChild(0).transform.localPosition.x + 50, changePageBtns.transform.GetChild(0).transform.localPosition.y, changePageBtns.transform.GetChild(0).transform.localPosition.z);
            changePageBtns.transform.GetChild(1).localPosition = new Vector3(changePageBtns.transform.GetChild(1).transform.localPosition.x - 50, changePageBtns.transform.GetChild(1).transform.localPosition.y, changePageBtns.transform.GetChild(1).transform.localPosition.z);
            backbtn.transform.position = new Vector3(backbtn.transform.position.x + 1, backbtn.transform.position.y, backbtn.transform.position.z);
        }
        
        // The icon starts above the first item of levelitem1List; every page change sends it back
        // here.
        originPlayerUIPos = new Vector3(levelitem1List[0].position.x, playeruiPosY, levelitem1List[0].position.z);
        playerUI.transform.position = originPlayerUIPos;
        print(" playeruiPosY : " + playeruiPosY);
        canvasgroup = GetComponent<CanvasGroup>();
        scrollRect = GetComponent<ScrollRect>();
        for (int i = 0; i < pageArray.Length; i++)
        {
            // Nine intervals for ten pages: index i maps to i/9, so the last page reaches exactly
            // 1.
            pageArray[i] = i * (1.0f / 9);
        }
        for (int i = 0; i < levelitem1List.Count; i++)
        {
            // Item i of the first list shows level 2i+1 and item i of the second shows 2i+2, so
            // index 2 gives levels 5 and 6. An item whose name does not end in its own index in
            // parentheses is left untouched.
            if (levelitem1List[i].name == "levelItem1 (" + i + ")")
            {
                levelitem1List[i].GetChild(0).GetChild(0).GetComponent<Text>().text = (i * 2 + 1).ToString();
                // Saved state 1 uses frameSprites[0] and 2 uses frameSprites[2]. State 0, which
                // GetInt also returns when the key is missing, locks the button, dims its label to
                // 25% alpha and uses frameSprites[1]. Any other value leaves the button as placed.
                if (PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 1)) == 1)
                {
                    levelitem1List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[0];
                }
                else if (PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 1)) == 2)
                {
                    levelitem1List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[2];
                }
                else if ( PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 1)) == 0)
                {
                    levelitem1List[i].GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.25f);
                    levelitem1List[i].GetChild(0).GetComponent<Button>().interactable = false;
                    levelitem1List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[1];
                }
                // Only the last digit of the saved level is compared, so levels 23 and 3 both pick
                // the item labelled 3; that item's x becomes the icon's destination.
                if (PlayerPrefs.GetInt("LastChoseLevelCount") % 10 == i * 2 + 1) {
                    targetPlayerUIPos = new Vector3(levelitem1List[i].position.x, playeruiPosY, levelitem1List[i].position.z);
                }
                
                // The handler reads the level back from the text of the selected object's first
                // child, the label set above, and parses it. SoundManager is kept alive across the
                // GameOn scene load.
                levelitem1List[i].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                {
                    GlobalValue.currentLevel = int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text);
                    DontDestroyOnLoad(SoundManager.instance.transform);
                    TrackEvent.Track("Track_Enter", "Normal_Enter", GlobalValue.currentLevel.ToString());
                    SceneManager.LoadScene("GameOn");
                });
            }
        }
        for (int i = 0; i < levelitem2List.Count; i++)
        {
            if (levelitem2List[i].name == "levelItem2 (" + i + ")")
            {
                levelitem2List[i].GetChild(0).GetChild(0).GetComponent<Text>().text = (i * 2 + 2).ToString();
                if (PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 2)) == 1)
                {
                    levelitem2List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[0];
                }
                else if (PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 2)) == 2)
                {
                    levelitem2List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[2];
                }
                else if ( PlayerPrefs.GetInt("PassedLevel" + (i * 2 + 2)) == 0)
                {
                    levelitem2List[i].GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.25f);
                    levelitem2List[i].GetChild(0).GetComponent<Button>().interactable = false;
                    levelitem2List[i].GetChild(0).GetComponent<Image>().sprite = frameSprites[1];
                }
                if (PlayerPrefs.GetInt("LastChoseLevelCount") % 10 == i * 2 + 2)
                {
                    targetPlayerUIPos = new Vector3(levelitem2List[i].position.x, playeruiPosY, levelitem2List[i].position.z);
                }
                // A saved level ending in 0, such as 20, points at levelitem2List[4], the item
                // labelled 10.
                if (PlayerPrefs.GetInt("LastChoseLevelCount") % 10 == 0)
                {
                    targetPlayerUIPos = new Vector3(levelitem2List[4].position.x, playeruiPosY, levelitem2List[4].position.z);
                }

                levelitem2List[i].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                {
                    GlobalValue.currentLevel = int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Text>().text);
                    TrackEvent.Track("Track_Enter", "Normal_Enter", GlobalValue.currentLevel.ToString());
                    DontDestroyOnLoad(SoundManager.instance.transform);
                    SceneManager.LoadScene("GameOn");
                });
            }
        }
        // The page comes from the saved level: (23 - 1) / 10 = 2 gives label "Ⅲ" and scroll target
        // 2/9. Integer division truncates toward zero, so a saved 0 gives (0 - 1) / 10 = 0, the
        // first page.
        pageText.text = pageTextStrings[(PlayerPrefs.GetInt("LastChoseLevelCount")-1) / 10];
        targetPagePos = pageArray[(PlayerPrefs.GetInt("LastChoseLevelCount") - 1) / 10];
        playerUI.GetComponent<Image>().sprite = CharacterManager.GetSpriteSource(PlayerPrefs.GetInt("lastChosenCharacterNum") + 1);

        // Slides the icon from its start position to the chosen level over 2 seconds.
        playerUI.transform.DOMove(targetPlayerUIPos,2,false);
	}

	/// <summary>
	/// On page 9 this only plays the sound and reassigns targetPagePos. Otherwise the canvas group
	/// is locked until Update sees the scroll view reach the new page.
	/// </summary>
	public void ClickNextPageBtn(){
        SoundManager.instance.ButtonSource.Play();
        if (curPageIndex == 9)
        {
            curPageIndex = 9;
        }
        else
        {
            canvasgroup.interactable = false;
            curPageIndex++;
            // This page-label animation is shared by every page change. The label's parent shrinks
            // to zero in 0.15 s. Then its first three children are zeroed, the parent is restored,
            // the text is updated and the label grows back in 0.2 s. Finally the first two
            // children grow back and the icon slides home over 2 seconds. The index has already
            // changed, so the text read here is the new page's.
            pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate() {
                for (int i = 0; i < 3; i++)
                {
                    pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                }
                pageText.transform.parent.localScale = Vector3.one;

                pageText.text = pageTextStrings[curPageIndex];
                pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                {
                    for (int i = 0; i < 2; i++)
                    {
                        pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                    }
                    canMoveToNextPage = true;
                    playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                });
            });

        }
		targetPagePos = pageArray[curPageIndex];
	}
	/// <summary>
	/// Mirrors ClickNextPageBtn, stepping back and stopping at page 0.
	/// </summary>
	public void ClickPreviousPageBtn(){
        SoundManager.instance.ButtonSource.Play();
        if (curPageIndex == 0)
        {
            curPageIndex = 0;
        }
        else
        {
            canvasgroup.interactable = false;
            curPageIndex--;
            pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate () {
                for (int i = 0; i < 3; i++)
                {
                    pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                }
                pageText.transform.parent.localScale = Vector3.one;
                pageText.text = pageTextStrings[curPageIndex];
                pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                {
                    for (int i = 0; i < 2; i++)
                    {
                        pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                    }
                    canMoveToNextPage = true;
                    playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                });
            });
        }
		targetPagePos = pageArray[curPageIndex];
	}

	public void OnEndDrag(PointerEventData eventData){
    }
	public void OnDrag(PointerEventData eventData){
    }
	void Start () {
	}

	void Update () {
        // Only single-finger touches are read; with zero or several fingers the swipe state is not
        // updated.
        if(Input.touchCount==1){
			slipingposX = Input.GetTouch(0).position.x;
			// A new touch restores every grid group to full scale, starts the timer and records
			// the starting x twice: once for the swipe and once for the drag lock.
			if(Input.GetTouch(0).phase == TouchPhase.Began){
                for (int i = 0; i < gridGroupList.Count; i++)
                {
                    gridGroupList[i].localScale =  Vector3.one;
                }
                startCountTime = true;
				isDraged = true;
				beginPosX = Input.GetTouch(0).position.x;
				startSlipingposX = Input.GetTouch(0).position.x;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
                startCountTime = false;
                endPosX  = Input.GetTouch(0).position.x;
				isDraged = false;
				// A finger moving left (begin x greater than end x) goes to the next page, and one
				// moving right goes to the previous page. A touch lasting more than 0.5 s needs
				// more than 500 pixels, a quicker one more than 150. So a 200-pixel flick in 0.3 s
				// turns the page, but the same drag held for 0.8 s does not.
				float distance = Mathf.Abs(beginPosX-endPosX);
				if(beginPosX>endPosX){
						if(time>0.5f){
							if(distance>500f){
								if (curPageIndex == 9)
								{
									curPageIndex = 9;
								}
								else if (canMoveToNextPage == true)
								{
								    curPageIndex++;

                                    pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate () {
                                        for (int i = 0; i < 3; i++)
                                        {
                                            pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                                        }
                                        pageText.transform.parent.localScale = Vector3.one;

                                        pageText.text = pageTextStrings[curPageIndex];
                                        pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                                        {
                                            for (int i = 0; i < 2; i++)
                                            {
                                                pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                                            }
                                            playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                                            canMoveToNextPage = true;
                                        });
                                    });
								}
							}	
						}else{
								if(distance > 150f){
									if(curPageIndex == 9){
										curPageIndex = 9;
									}else if(canMoveToNextPage==true){
									    curPageIndex++;
                                        pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate () {
                                            for (int i = 0; i < 3; i++)
                                            {
                                                pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                                            }
                                            pageText.transform.parent.localScale = Vector3.one;

                                            pageText.text = pageTextStrings[curPageIndex];
                                            pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                                            {
                                                for (int i = 0; i < 2; i++)
                                                {
                                                    pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                                                }
                                                canMoveToNextPage = true;
                                                playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                                            });
                                        });
                                    }
                                }
						}
					}else{
						if(time>0.5f){
							if(distance > 500f){
								if(curPageIndex == 0){
									curPageIndex = 0;
								}else if(canMoveToNextPage==true){
										curPageIndex--;
                                    pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate () {
                                        for (int i = 0; i < 3; i++)
                                        {
                                            pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                                        }
                                        pageText.transform.parent.localScale = Vector3.one;

                                        pageText.text = pageTextStrings[curPageIndex];
                                        pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                                        {
                                            for (int i = 0; i < 2; i++)
                                            {
                                                pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                                            }
                                            canMoveToNextPage = true;
                                            playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                                        });                                            
                                    });
                                }
                            }
						}else{
							if(distance > 150f){
								if(curPageIndex == 0){
									curPageIndex = 0;
								}else if(canMoveToNextPage==true){
									curPageIndex--;
                                    pageText.transform.parent.DOScale(0, 0.15f).OnComplete(delegate () {
                                        for (int i = 0; i < 3; i++)
                                        {
                                            pageText.transform.parent.GetChild(i).localScale = Vector3.zero;
                                        }
                                        pageText.transform.parent.localScale = Vector3.one;
                                        pageText.text = pageTextStrings[curPageIndex];
                                        pageText.transform.DOScale(1, 0.2f).OnComplete(delegate ()
                                        {
                                            for (int i = 0; i < 2; i++)
                                            {
                                                pageText.transform.parent.GetChild(i).DOScale(1, 0.2f);
                                            }
                                            canMoveToNextPage = true;
                                            playerUI.transform.DOMove(originPlayerUIPos, 2, false);
                                        });
                                    });
                                }
                            }
						}
					}
				// Clears the timer for the next touch and aims the scroll view at the resulting
				// page, or at the unchanged one, so a swipe that is too short springs back.
				time = 0;
				targetPagePos = pageArray[curPageIndex];
			}
            // Once the finger has travelled 50 pixels from where it began, the canvas group stops
            // taking input, so a drag that starts on a level button is not also taken as a press.
            // Input is re-enabled below once the scroll view settles.
            if (Mathf.Abs(slipingposX - startSlipingposX) >= 50f)
            {
                if (canvasgroup.interactable == true)
                {
                    print("button is inactive");
                    canvasgroup.interactable = false;
                }
            }
        }

        if (startCountTime)
        {
            time += Time.deltaTime;
        }

        if (isDraged == false)
        {
            if (!isStarted)
            {
                // On the first frame without a touch, jump straight to the saved page and derive
                // curPageIndex from the saved level the same way Awake did.
                scrollRect.horizontalNormalizedPosition = targetPagePos;
                curPageIndex = (PlayerPrefs.GetInt("LastChoseLevelCount") - 1) / 10;
                isStarted = true;
            }
            else
            {
                // After that, every frame without a touch starts a new 0.5 s linear tween from the
                // current position toward targetPagePos.
                DOTween.To(() => scrollRect.horizontalNormalizedPosition,
                    x => scrollRect.horizontalNormalizedPosition = x,
                    targetPagePos, 0.5f).SetEase(Ease.Linear);
            }
        }

        // Within 0.0002 of the target the page counts as settled and input returns; this lifts
        // both the swipe lock and the arrow-button lock.
        if (Mathf.Abs(scrollRect.horizontalNormalizedPosition - targetPagePos) < 0.0002f)
        {
            if (canvasgroup.interactable == false)
            {
                canvasgroup.interactable = true;
            }
        }
        
        // Child 0 of changePageBtns is disabled on the first page and child 1 on the last,
        // matching the 0..9 clamp on curPageIndex.
        if (curPageIndex == 0)
        {
            changePageBtns.transform.GetChild(0).GetComponent<Button>().interactable = false;
        }
        else
        {
            changePageBtns.transform.GetChild(0).GetComponent<Button>().interactable = true;
        }
        if (curPageIndex == 9)
        {
            changePageBtns.transform.GetChild(1).GetComponent<Button>().interactable = false;
        }
        else
        {
            changePageBtns.transform.GetChild(1).GetComponent<Button>().interactable = true;
        }
	}
}
