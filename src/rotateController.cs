/*
 * Acts as a spinning level exit. On player contact it counts the pass, clears lasers, pulls the
 * shrinking player into its centre, hides the in-game buttons and stretches the start background.
 * When the stretch finishes, ChangeNextLevel runs. It marks the level passed in PlayerPrefs and
 * either shows the gift UI or picks the next level and scene. Here PassedLevel values of 2 mean
 * passed and 1 means unlocked. Level 101 marks the end level, reached once all 100 are passed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class rotateController : MonoBehaviour
{
    public GameObject giftUi;
    public bool startRotate;
    public float rotateSpeed;
    public GameObject gamemode;
    private void Awake()
    {
        giftUi = LevelManager.instance.giftui;
    }
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 40) * Time.deltaTime * rotateSpeed);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            // A stored -1 turns counting off, and a missing key reads as 0, so counting starts
            // from zero. Example: 7 becomes 8, and the later ">= 8" checks then show the comment
            // UI instead of loading a scene.
            if (PlayerPrefs.GetInt("ShowCommentUILevelPassCount") !=-1)
            {
                var count = PlayerPrefs.GetInt("ShowCommentUILevelPassCount");
                count++;
                PlayerPrefs.SetInt("ShowCommentUILevelPassCount", count); 
            }
            SoundManager.instance.TransitionSource.Play();
            Destroy(GameObject.Find("bgparticle"));
            for (int i = 0; i < LevelManager.instance.LasersList.Count; i++)
            {
                Destroy(LevelManager.instance.LasersList[i].gameObject);
            }
            // The body is made static so physics does not fight the DOMove pulling the player in.
            other.transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            other.transform.DOMove(gameObject.transform.position, 0.7f).OnStart(() =>
            {
                other.transform.DORotate(Vector3.back * 150, 0.7f, RotateMode.Fast);
                // The shrink takes 0.25 s of the 0.7 s move, and the player object is destroyed as
                // soon as it reaches zero scale.
                other.transform.DOScale(Vector3.zero, 0.25f).OnComplete(() => {
                    Destroy(other.gameObject);
                });
                LevelManager.instance.GameOnUIbtns.GetComponent<CanvasGroup>().alpha = 0;
                LevelManager.instance.GameOnUIbtns.GetComponent<CanvasGroup>().blocksRaycasts = false;
                // The level change waits for this one-second background stretch to complete.
                LevelManager.instance.StartBg.transform.DOScaleX(10, 1.0f).SetEase(Ease.InFlash).OnComplete(() => {
                    ChangeNextLevel();
                });
            }
           );
        }
    }

    public void ChangeNextLevel()
    {
        // The current level is marked passed first, so the pass counts below include it.
        StaticMethod.SetPlayerPrefs("PassedLevel", GlobalValue.currentLevel, 2);
        TrackEvent.Track("Normal_Enter", "Normal_Enter", (GlobalValue.currentLevel + 1).ToString());
        TrackEvent.Track("Refresh_Enter", "Refresh_Enter", (GlobalValue.currentLevel).ToString());
        // The gift branch needs the key to exist with value 0, and never runs for level 1; it is
        // then set to 1 so the gift shows once per level.
        if (PlayerPrefs.HasKey("IsShowedGiftUI" + GlobalValue.currentLevel) && PlayerPrefs.GetInt("IsShowedGiftUI" + GlobalValue.currentLevel) == 0 && GlobalValue.currentLevel != 1)
        {
            PlayerPrefs.SetInt("IsShowedGiftUI" + GlobalValue.currentLevel, 1); 
            if(PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 0)
            {
                var passCount = 0;
                // This loop counts all 100 levels without stopping. A full count jumps to 101 and
                // sets the flag, so later calls skip counting.
                for (int i=1;i<=100;i++)
                {
                   if( PlayerPrefs.GetInt("PassedLevel" + i) == 2)
                    {
                        passCount++;
                    }
                } 
                if(passCount == 100)
                {
                    PlayerPrefs.SetInt("IsEnteredTHEENDLevel", 1);
                    GlobalValue.currentLevel = 101;
                }
                else
                {
                    GlobalValue.currentLevel++;
                }
            }
            else
            {
                GlobalValue.currentLevel++;
            }        
            // Only an untouched level (0) is unlocked, so a passed level keeps its 2, and 101 is
            // never written.
            if (PlayerPrefs.GetInt("PassedLevel" + GlobalValue.currentLevel) == 0 && GlobalValue.currentLevel != 101)
            {
                StaticMethod.SetPlayerPrefs("PassedLevel", GlobalValue.currentLevel, 1);
            }
            // In the gift branch the gift UI is shown and no scene is loaded.
            giftUi.SetActive(true);
            giftUi.transform.localScale = Vector3.one;
        }
        else
        {
            // After level 100, the scan stops at the first level not passed and makes it current.
            // Example: everything passed except level 37 gives passCount 36 and currentLevel 37,
            // which is saved as LastChoseLevelCount before returning to Main.
            if (GlobalValue.currentLevel == 100)
            {
                if (PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 0)
                {
                    var passCount = 0;
                    for (int i = 1; i <= 100; i++)
                    {
                        if (PlayerPrefs.GetInt("PassedLevel" + i) == 2)
                        {
                            passCount++;
                        }
                        else if(PlayerPrefs.GetInt("PassedLevel" + i) != 2)
                        {
                            GlobalValue.currentLevel = i;
                            break;
                        }
                    }
                    if(passCount == 100)
                    {
                        PlayerPrefs.SetInt("IsEnteredTHEENDLevel", 1);
                        GlobalValue.currentLevel = 101;
                        if(PlayerPrefs.GetInt("ShowCommentUILevelPassCount") >= 8)
                        {
                            GameOnUIButtonmanager.instance.CommentUI.SetActive(true);
                        }
                        else
                        {
                            LevelManager.instance.isChangedScene = true;
                            SceneManager.LoadScene("GameOn");
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("LastChoseLevelCount", GlobalValue.currentLevel);
                        UIButtonManager.isAllLevelPass = true;
                        LevelManager.instance.isChangedScene = true;
                        // The SoundManager object is destroyed before Main loads.
                        Destroy(GameObject.Find("SoundManager"));
                        SceneManager.LoadScene("Main");
                    }
                }
                else if (PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 1)
                {
                    if (PlayerPrefs.GetInt("ShowCommentUILevelPassCount") >= 8)
                    {
                        GameOnUIButtonmanager.instance.CommentUI.SetActive(true);
                    }
                    else
                    {
                        UIButtonManager.isAllLevelPass = true;
                        GlobalValue.currentLevel = 1;
                        LevelManager.instance.isChangedScene = true;
                        Destroy(GameObject.Find("SoundManager"));
                        SceneManager.LoadScene("Main");
                    }
                }

            }
            else
            {
                // For other levels the scan breaks at the first gap without changing the level. It
                // reaches 100 only when every level is passed; otherwise play simply advances by
                // one.
                if (PlayerPrefs.GetInt("IsEnteredTHEENDLevel") == 0)
                {
                    var passCount = 0;
                    for (int i = 1; i <= 100; i++)
                    {
                        if (PlayerPrefs.GetInt("PassedLevel" + i) == 2)
                        {
                            passCount++;
                        }
                        else if (PlayerPrefs.GetInt("PassedLevel" + i) != 2)
                        {
                            break;
                        }
                    }
                    if (passCount == 100)
                    {
                        PlayerPrefs.SetInt("IsEnteredTHEENDLevel", 1);
                        GlobalValue.currentLevel = 101;
                        if (PlayerPrefs.GetInt("ShowCommentUILevelPassCount") >= 8)
                        {
                            GameOnUIButtonmanager.instance.CommentUI.SetActive(true);
                        }
                        else
                        {
                            // isChangedScene is set just before each scene load.
                            LevelManager.instance.isChangedScene = true;
                            SceneManager.LoadScene("GameOn");
                        }
                    }
                    else
                    {
                        GlobalValue.currentLevel++;
                        if (PlayerPrefs.GetInt("ShowCommentUILevelPassCount") >= 8)
                        {
                            GameOnUIButtonmanager.instance.CommentUI.SetActive(true);
                        }
                        else
                        {
                            LevelManager.instance.isChangedScene = true;
                            SceneManager.LoadScene("GameOn");
                        }
                    }
                }
                else
                {
                    GlobalValue.currentLevel++;
                    if (PlayerPrefs.GetInt("ShowCommentUILevelPassCount") >= 8)
                    {
                        GameOnUIButtonmanager.instance.CommentUI.SetActive(true);
                    }
                    else
                    {
                        LevelManager.instance.isChangedScene = true;
                        SceneManager.LoadScene("GameOn");
                    }
                }

            }
            // The same unlock rule applies to whichever level the non-gift branch chose. For
            // example, a jump back to level 37 holding 0 marks it 1.
            if (PlayerPrefs.GetInt("PassedLevel" + GlobalValue.currentLevel) == 0 && GlobalValue.currentLevel != 101)
            {
                StaticMethod.SetPlayerPrefs("PassedLevel", GlobalValue.currentLevel, 1);
            }
        }
    }
}
