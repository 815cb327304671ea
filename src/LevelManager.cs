/*
 * Builds and starts one puzzle level as a scene singleton. Start scales in the level title, then
 * calls LoadLevel, which records the attempt, instantiates the level prefab and plays the intro
 * tween. It then calls Place, which spawns tools at named "…Pos" marker objects using per-level
 * comma-separated settings. Finally it scans every child by tag to rebuild gravity arrows, fill
 * the lookup lists and set layers, and adds border backgrounds. Place must run after LoadLevel,
 * because the markers live in the level prefab. LoadLevel's tween reveals _player, which Place
 * assigns before that tween completes a second later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Set to true only at the end of the setup callback in Start, after the level, tools and
    /// borders all exist.
    /// </summary>
    public bool isGameStarted;
    public bool isChangedScene;
    public Text leveltext;
    /// <summary>
    /// Counts the children tagged "Area" found by the scan in Start.
    /// </summary>
    public int boxAreaCount;
    /// <summary>
    /// Number of numbered mVictoryKey markers found by Place; index 0 of _mVictoryKeys is never
    /// filled.
    /// </summary>
    public int mVicKeyCount;
    public float boxSize;
    public int level;
    /// <summary>
    /// Incremented once for each red or green box that Place spawns, so it ends between 0 and 2.
    /// </summary>
    public int boxCount;

    Transform crossWall;
    private Transform[] crossWalls;
    /// <summary>
    /// Prefab asset loaded from Resources; curlevel holds the live instance made from it.
    /// </summary>
    private GameObject _curlevel;
    public Text level_text;

    #region Scripts
    public GameObject GameOnUIbtns;
    public GameObject giftui;
    public GameObject laser;
    public GameObject hacksaw;
    public GameObject redbox;
    public GameObject greenbox;
    public GameObject player;
    public GameObject victoryKey;
    public GameObject mVictoryKey;
    public GameObject redScissor;
    public GameObject greenScissor;
    public GameObject scissor;
    public GameObject greenOrganButton;
    public GameObject redOrganButton;
    public GameObject blueKey;
    public GameObject yellowKey;
    public GameObject floormanager;
    public GameObject whiteSide;
    public GameObject RedArea;
    public GameObject GreenArea;
    public GameObject Bg_ParticleSystem;
    public GameObject StartBg;
    public GameObject endingUi;
    public GameObject Ending_Particles;
    public GameObject boarderBg;
    #endregion

    #region temp
    [HideInInspector]
    public GameObject _redarea;
    [HideInInspector]
    public GameObject _greenaea;
    [HideInInspector]
    public GameObject[] _lasers;
    [HideInInspector]
    public GameObject[] _hacksaws;
    [HideInInspector]
    public GameObject[] _mVictoryKeys;
    [HideInInspector]
    public GameObject _redbox;
    [HideInInspector]
    public GameObject _greenbox;
    [HideInInspector]
    public GameObject curlevel;
    [HideInInspector]
    public GameObject _player;
    [HideInInspector]
    public GameObject _victoryKey;
    [HideInInspector]
    public GameObject _redScissor;
    [HideInInspector]
    public GameObject _greenScissor;
    [HideInInspector]
    public GameObject _scissor;
    [HideInInspector]
    public GameObject _greenOrganButton;
    [HideInInspector]
    public GameObject _redOrganButton;
    [HideInInspector]
    public GameObject _blueKey;
    [HideInInspector]
    public GameObject _yellowKey;
    #endregion

    #region lists
    /// <summary>
    /// Filled by the child scan in Start, from tags "key", "ClosedSting", "ClosedLaser" and
    /// "sting"; LasersList is filled by Place instead.
    /// </summary>
    public List<Transform> keylist;
    public List<Transform> closedStingsList;
    public List<Transform> closedLasersList;
    public List<Transform> LasersList;
    public List<Transform> stingsList;
    #endregion

    /// <summary>
    /// Indexed by the gravity arrow tags in Start: 0 for up, 1 for down, 2 for left and 3 for
    /// right.
    /// </summary>
    public Sprite[] ArrowSprites = new Sprite[4];
    /// <summary>
    /// Outline that replaces each gravity arrow's box collider, in the arrow's local units before
    /// its 0.32 scale.
    /// </summary>
    private Vector2[] ArrowsPoints = new Vector2[10] {
        new Vector2(0.2f,1.28f), new Vector2(-0.2f,1.28f), new Vector2(-0.2f,-0.5f),
        new Vector2(-0.9f,0.15f), new Vector2(-0.9f,-0.4f),new Vector2(0f,-1.28f),
        new Vector2(0f,-1.28f),new Vector2(0.9f,-0.4f), new Vector2(0.9f,0.15f),new Vector2(0.2f,-0.5f)
    };

    /// <summary>
    /// Filled only on level 101, with every child that has a SpriteRenderer.
    /// </summary>
    public List<GameObject> fadeObjs = new List<GameObject>();

    /// <summary>
    /// Assigned in Awake, so it is null before any LevelManager has woken, and the most recent
    /// Awake wins.
    /// </summary>
    private static LevelManager mInstance;
    public static LevelManager instance
    {
        get { return mInstance; }
    }
    /// <summary>
    /// Loads the level prefab and plays the intro. The player is revealed only in the tween
    /// callbacks, so Place must assign _player before the first tween ends one second later.
    /// </summary>
    public void LoadLevel(int _level)
    {
        // For levels up to 100, stores the chosen level and raises its per-level counter by one on
        // every load, not only on failure.
        if (_level <= 100)
        {
            PlayerPrefs.SetInt("LastChoseLevelCount", _level);
            int numtemp = PlayerPrefs.GetInt("FailedCountForEachLevel" + _level);
            numtemp += 1;
            StaticMethod.SetPlayerPrefs("FailedCountForEachLevel", _level, numtemp);
        }

        // Resets global 2D gravity to point down at 10 units, so each level starts with the same
        // gravity whatever value the previous scene left behind.
        Physics2D.gravity = new Vector2(0, -10);
        // On iPhone X layouts the prefab comes from a separate "levelx" folder with the same file
        // names.
        if (GlobalValue.isIphoneX)
        {
            _curlevel = Resources.Load("Prefabs/levelx/level" + _level, typeof(GameObject)) as GameObject;
        }
        else
        {
            _curlevel = Resources.Load("Prefabs/level/level" + _level, typeof(GameObject)) as GameObject;
        }
        // The instance sits at this object's origin, so marker positions in the prefab match the
        // local positions that InstantiateTool copies.
        curlevel = GameObject.Instantiate(_curlevel);
        curlevel.transform.SetParent(this.transform);
        curlevel.transform.localPosition = Vector3.zero;

        // Over one second, the start background collapses vertically while the title fades to
        // transparent.
        StartBg.transform.DOScaleY(0, 1.0f).OnStart(() =>
        {
            level_text.DOColor(new Color(1, 1, 1, 0), 1.0f);
        }).OnComplete(() =>
        {
            _player.SetActive(true);
            // Keeps the player static while it grows, so it neither falls nor pushes anything at a
            // partial size.
            _player.transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            _player.transform.localScale = Vector3.zero;
            // Once it reaches 0.8 scale, the player gets the square playersPoints collider and
            // only then becomes dynamic.
            _player.transform.DOScale(0.8f, 0.25f).OnComplete(() =>
            {
                _player.AddComponent<PolygonCollider2D>();
                _player.transform.GetComponent<PolygonCollider2D>().points = playersPoints;
                _player.transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            });

            // Fades the in-game buttons' CanvasGroup to full alpha, and enables input only after
            // the fade ends.
            DOTween.To(() => GameOnUIbtns.transform.GetComponent<CanvasGroup>().alpha,
                x => GameOnUIbtns.transform.GetComponent<CanvasGroup>().alpha = x, 1, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    GameOnUIbtns.transform.GetComponent<CanvasGroup>().interactable = true;
                });
            // Restores the start background to its wide shape once the collapse is done.
            StartBg.transform.localScale = new Vector3(0, 10, 1);
        });
    }

    /// <summary>
    /// Splits on commas into at most commacount tokens, so text after the last comma is dropped;
    /// "red,green," gives two items, but "red,green" gives only "red". Each returned string is 10
    /// characters long, with unused positions left as '\0', and a token longer than 10 characters
    /// overruns the buffer.
    /// </summary>
    public List<string> GetColors(string colorstr)
    {
        List<string> strlist = new List<string>();
        int commacount = 0;
        int j = 0;
        char[] _chars = colorstr.ToCharArray();

        for (int i = 0; i < _chars.Length; i++)
        {
            if (_chars[i] == ',')
            {
                commacount++;
            }
        }
        // j holds the index of the comma that ended the previous token; 0 means "start from the
        // beginning".
        for (int i = 0; i < commacount; i++)
        {
            char[] _templevelcolor = new char[10];
            if (j == 0)
            {
                for (int k = 0; k < _chars.Length; k++)
                {
                    if (_chars[k] != ',')
                    {
                        _templevelcolor[k - j] = _chars[k];
                    }
                    else if (_chars[k] == ',')
                    {
                        j = k;
                        break;
                    }
                }
            }
            else
            {
                for (int l = j + 1; l < _chars.Length; l++)
                {
                    if (_chars[l] != ',')
                    {
                        _templevelcolor[l - j - 1] = _chars[l];
                    }
                    else if (_chars[l] == ',')
                    {
                        j = l;
                        break;
                    }
                }
            }
            string _str = new string(_templevelcolor);
            strlist.Add(_str);
        }
        return strlist;
    }
    /// <summary>
    /// Uses the same comma walk as GetColors, but each token must fit in 5 characters. "1.5,2,"
    /// yields 1.5 and 2. Without a trailing comma, the last value is not returned.
    /// </summary>
    public List<float> GetMoveRangeOrSpeed(string moveranges)
    {
        List<float> floatlist = new List<float>();
        int commacount = 0;
        int j = 0;
        char[] _chars = moveranges.ToCharArray();

        for (int i = 0; i < _chars.Length; i++)
        {
            if (_chars[i] == ',')
            {
                commacount++;
            }
        }
        for (int i = 0; i < commacount; i++)
        {
            char[] _tempvalue = new char[5];
            if (j == 0)
            {
                for (int k = 0; k < _chars.Length; k++)
                {
                    if (_chars[k] != ',')
                    {
                        _tempvalue[k - j] = _chars[k];
                    }
                    else if (_chars[k] == ',')
                    {
                        j = k;
                        break;
                    }
                }
            }
            else
            {
                for (int l = j + 1; l < _chars.Length; l++)
                {
                    if (_chars[l] != ',')
                    {
                        _tempvalue[l - j - 1] = _chars[l];
                    }
                    else if (_chars[l] == ',')
                    {
                        j = l;
                        break;
                    }
                }
            }
            string _str = new string(_tempvalue);
            // The level data writes decimals with a dot, so they parse the same in every device
            // locale.
            floatlist.Add(float.Parse(_str, System.Globalization.CultureInfo.InvariantCulture));
        }
        return floatlist;
    }
    /// <summary>
    /// Uses the same comma walk and 5-character limit, producing integer codes for
    /// GetinitDirection. For example, "0,3," yields 0 and 3.
    /// </summary>
    public List<int> GetDirectionInt(string initdirection)
    {
        List<int> intdirectionlist = new List<int>();
        int commacount = 0;
        int j = 0;
        char[] _chars = initdirection.ToCharArray();

        for (int i = 0; i < _chars.Length; i++)
        {
            if (_chars[i] == ',')
            {
                commacount++;
            }
        }
        for (int i = 0; i < commacount; i++)
        {
            char[] _tempvalue = new char[5];
            if (j == 0)
            {
                for (int k = 0; k < _chars.Length; k++)
                {
                    if (_chars[k] != ',')
                    {
                        _tempvalue[k - j] = _chars[k];
                    }
                    else if (_chars[k] == ',')
                    {
                        j = k;
                        break;
                    }
                }
            }
            else
            {
                for (int l = j + 1; l < _chars.Length; l++)
                {
                    if (_chars[l] != ',')
                    {
                        _tempvalue[l - j - 1] = _chars[l];
                    }
                    else if (_chars[l] == ',')
                    {
                        j = l;
                        break;
                    }
                }
            }
            string _str = new string(_tempvalue);
            intdirectionlist.Add(int.Parse(_str));
        }
        return intdirectionlist;
    }
    /// <summary>
    /// Maps a direction code to a unit vector: 0 is up, 1 is down, 2 is left and 3 is right. Any
    /// other code gives zero, which means no movement direction.
    /// </summary>
    public Vector3 GetinitDirection(int tempint)
    {
        switch (tempint)
        {
            case 0:
                {
                    return Vector3.up;
                }
            case 1:
                {
                    return Vector3.down;
                }
            case 2:
                {
                    return Vector3.left;
                }
            case 3:
                {
                    return Vector3.right;
                }
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Clones prefab at the marker named toolname + "Pos" + num, for example "LaserPos2", and
    /// returns null when no such marker is found. The marker's z scale is copied onto the clone,
    /// where Place reads a value of 2 as a flag, while x and y scale come from the prefab.
    /// </summary>
    public GameObject InstantiateTool(string toolname, GameObject prefab, int num)
    {
        GameObject tool = null;
        string tempstr = toolname + "Pos" + num;
        if (GameObject.Find(tempstr) != null)
        {
            tool = GameObject.Instantiate(prefab);
            // Parents the clone under this object's second child.
            tool.transform.SetParent(this.transform.GetChild(1).transform);
            tool.transform.localPosition = GameObject.Find(tempstr).transform.localPosition;
            tool.name = toolname + num;
            tool.transform.localEulerAngles = GameObject.Find(tempstr).transform.localEulerAngles;
            tool.transform.localScale = new Vector3(prefab.transform.localScale.x, prefab.transform.localScale.y, GameObject.Find(tempstr).transform.localScale.z);
        }
        return tool;
    }
    /// <summary>
    /// Unnumbered form that uses the marker toolname + "Pos". It copies only the marker's z
    /// rotation and z scale, so the prefab's own x and y rotation and scale are kept.
    /// </summary>
    public GameObject InstantiateTool(string toolname, GameObject prefab)
    {
        GameObject tool = null;
        if (GameObject.Find(toolname + "Pos") != null)
        {
            tool = GameObject.Instantiate(prefab);
            tool.transform.SetParent(this.transform.GetChild(1).transform);
            tool.transform.localPosition = GameObject.Find(toolname + "Pos").transform.localPosition;
            tool.name = toolname;
            tool.transform.localScale = new Vector3(prefab.transform.localScale.x, prefab.transform.localScale.y, GameObject.Find(toolname + "Pos").transform.localScale.z);
            tool.transform.localEulerAngles = new Vector3(prefab.transform.localEulerAngles.x, prefab.transform.localEulerAngles.y, GameObject.Find(toolname + "Pos").transform.localEulerAngles.z);
        }
        return tool;
    }

    /// <summary>
    /// Returns one more than the number of consecutive markers starting from 1. With LaserPos1 and
    /// LaserPos2 present, it returns 3. A gap in the numbering stops the count, so later markers
    /// are ignored.
    /// </summary>
    public int GetToolsNum(string toolname)
    {
        string tempstr = string.Empty;
        int tempint = 1;
        tempstr = toolname + "Pos" + tempint;
        while (GameObject.Find(tempstr) != null)
        {
            tempint += 1;
            tempstr = toolname + "Pos" + tempint;
        }
        return tempint;
    }

    #region -----Laser HackSaw-----
    /// <summary>
    /// Per-level comma-separated settings indexed by GlobalValue.currentLevel, so they cover levels
    /// 0 to 100. Place reads them only inside its loops, so a level with no lasers, hacksaws or
    /// other such tools never touches these entries.
    /// </summary>
    public string[] LaserShootTimeStr = new string[101];
    public string[] LaserLastTimeStr = new string[101];
    public string[] HacksawInitDirectionStr = new string[101];
    public string[] HacksawMoveRangesStr = new string[101];
    public string[] HacksawMoveSpeedsStr = new string[101];
    public string[] MovingFloorInitDirectionStr = new string[101];
    public string[] MovingFloorMoveRangesStr = new string[101];
    public string[] MovingFloorMoveSpeedsStr = new string[101];
    #endregion

    public List<GameObject> floors = new List<GameObject>();

    /// <summary>
    /// Spawns every tool that has a marker in the loaded level, so the level prefab must already
    /// exist.
    /// </summary>
    public void Place()
    {
        // The array is one longer than the marker count, so the loop stops at Length - 1 and the
        // last slot stays empty. Laser i takes the i-th value of each timing string.
        _lasers = new GameObject[GetToolsNum("Laser")];
        for (int i = 0; i < _lasers.Length - 1; i++)
        {
            _lasers[i] = InstantiateTool("Laser", laser, i + 1);
            // Each laser copies the tag of its marker.
            _lasers[i].tag = GameObject.Find("LaserPos" + (i + 1)).transform.tag;
            // The timing strings are parsed again for each laser; the LaserControl sits on the
            // laser's second child.
            _lasers[i].transform.GetChild(1).GetComponent<LaserControl>()._shootTime = GetMoveRangeOrSpeed(LaserShootTimeStr[GlobalValue.currentLevel])[i];
            _lasers[i].transform.GetChild(1).GetComponent<LaserControl>()._lastTime = GetMoveRangeOrSpeed(LaserLastTimeStr[GlobalValue.currentLevel])[i];
            LasersList.Add(_lasers[i].transform);
        }

        _hacksaws = new GameObject[GetToolsNum("HackSaw")];
        for (int i = 0; i < _hacksaws.Length - 1; i++)
        {
            _hacksaws[i] = InstantiateTool("HackSaw", hacksaw, i + 1);
            _hacksaws[i].transform.GetComponent<HacksawControl>().moveSpeed = GetMoveRangeOrSpeed(HacksawMoveSpeedsStr[GlobalValue.currentLevel])[i];
            // Hacksaw i takes the i-th speed, direction code and range from its level's strings.
            _hacksaws[i].transform.GetComponent<HacksawControl>().direction = GetinitDirection(GetDirectionInt(HacksawInitDirectionStr[GlobalValue.currentLevel])[i]);
            _hacksaws[i].transform.GetComponent<HacksawControl>().moveRange = GetMoveRangeOrSpeed(HacksawMoveRangesStr[GlobalValue.currentLevel])[i];
        }

        // The main key comes from a single unnumbered marker, and each numbered mVictoryKey is
        // linked to it.
        _victoryKey = InstantiateTool("VictoryKey", victoryKey);
        _mVictoryKeys = new GameObject[GetToolsNum("mVictoryKey")];
        mVicKeyCount = _mVictoryKeys.Length - 1;
        // Starts at 1 so that array index matches marker number; mVictoryKeyPos3 lands in slot 3.
        for (int i = 1; i < _mVictoryKeys.Length; i++)
        {
            _mVictoryKeys[i] = InstantiateTool("mVictoryKey", mVictoryKey, i);
            _mVictoryKeys[i].transform.localScale = new Vector3(0.5f, 0.5f, 1);
            _mVictoryKeys[i].GetComponent<mVictoryKeyControl>().victorykey = _victoryKey;
        }

        if (_victoryKey != null)
        {
            // A marker z scale of 2 makes the key start hidden: it gets zero scale and is
            // deactivated.
            if (_victoryKey.transform.localScale.z == 2)
            {
                _victoryKey.transform.localScale = Vector3.zero;
                _victoryKey.SetActive(false);
            }
        }

        _redbox = InstantiateTool("RedBox", redbox);
        if (_redbox != null)
        {
            boxCount++;
            // A marker z scale of 2 makes the box immovable by switching its body to static.
            if (_redbox.transform.localScale.z == 2)
            {
                _redbox.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
        }

        _greenbox = InstantiateTool("GreenBox", greenbox);
        if (_greenbox != null)
        {
            boxCount++;
            if (_greenbox.transform.localScale.z == 2)
            {
                _greenbox.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
        }


        _yellowKey = InstantiateTool("YellowKey", yellowKey);
        if (_yellowKey != null)
        {
            if (_yellowKey.transform.localScale.z == 2)
            {
                _yellowKey.transform.localScale = Vector3.zero;
                _yellowKey.SetActive(false);
            }
        }

        _blueKey = InstantiateTool("BlueKey", blueKey);
        if (_blueKey != null)
        {
            if (_blueKey.transform.localScale.z == 2)
            {
                _blueKey.transform.localScale = Vector3.zero;
                _blueKey.SetActive(false);
            }
        }

        // The level must contain a playerPos marker, because the result is used without a null
        // check. The player stays inactive until LoadLevel's tween reveals it.
        _player = InstantiateTool("player", player);
        _player.SetActive(false);

        // The saved character index is zero-based, while CharacterManager is called with that
        // index plus one.
        _player.GetComponent<SpriteRenderer>().sprite = CharacterManager.GetSpriteSource(
            PlayerPrefs.GetInt("lastChosenCharacterNum") + 1);

        _greenScissor = InstantiateTool("GreenScissor", greenScissor);
        _redScissor = InstantiateTool("RedScissor", redScissor);
        _scissor = InstantiateTool("Scissor", scissor);
        _greenOrganButton = InstantiateTool("GreenOrganButtons", greenOrganButton);
        _redOrganButton = InstantiateTool("RedOrganButtons", redOrganButton);

        _greenaea = InstantiateTool("GreenArea", GreenArea);
        _redarea = InstantiateTool("RedArea", RedArea);
    }



    /// <summary>
    /// Registers the singleton before any Start runs, so other scripts can reach it during their
    /// own Start.
    /// </summary>
    public void Awake()
    {
        mInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        // A current level of 0 falls back to the level set in the Inspector.
        if (GlobalValue.currentLevel == 0)
        {
            GlobalValue.currentLevel = level;
        }
        // The large title reads "Level N" only up to level 100 and is blank above that; the small
        // label always shows the number.
        if (GlobalValue.currentLevel <= 100)
        {
            level_text.text = "Level " + GlobalValue.currentLevel.ToString();
        }
        else
        {
            level_text.text = string.Empty;
        }
        leveltext.text = GlobalValue.currentLevel.ToString();

        level_text.transform.localScale = Vector3.zero;
        // The whole setup runs only after the title finishes its one-second scale-in.
        level_text.transform.DOScale(1, 1.0f).OnComplete(() =>
        {
            ADInterManager.instance.JudgeToShowInter();
            LoadLevel(GlobalValue.currentLevel);
            Place();
            // Passing true includes inactive children, such as the hidden keys and player.
            Transform[] childtrans = this.transform.GetComponentsInChildren<Transform>(true);
            foreach (Transform trans in childtrans)
            {
                // Gravity arrows swap their box collider for a trigger polygon and take the sprite
                // for their direction; left and right are made by rotating it -90 and 90 degrees.
                if (trans.tag == "GravityLeft")
                {
                    Destroy(trans.GetComponent<BoxCollider2D>());
                    trans.gameObject.AddComponent<PolygonCollider2D>();
                    trans.GetComponent<PolygonCollider2D>().isTrigger = true;
                    trans.GetComponent<PolygonCollider2D>().points = ArrowsPoints;

                    trans.GetComponent<SpriteRenderer>().sortingOrder = -2;
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                    trans.GetComponent<SpriteRenderer>().sprite = ArrowSprites[2];

                    trans.GetComponent<SpriteRenderer>().color = Color.white;
                    trans.localScale = Vector3.one * 0.32f;
                    trans.localEulerAngles = new Vector3(0, 0, -90);

                    // Unity defers Destroy to the end of the frame, so the box collider still
                    // exists here and resizing it does not throw.
                    trans.GetComponent<BoxCollider2D>().size = new Vector3(1.8f, 2.56f);
                }

                if (trans.tag == "GravityRight")
                {
                    Destroy(trans.GetComponent<BoxCollider2D>());
                    trans.gameObject.AddComponent<PolygonCollider2D>();
                    trans.GetComponent<PolygonCollider2D>().isTrigger = true;
                    trans.GetComponent<PolygonCollider2D>().points = ArrowsPoints;

                    trans.GetComponent<SpriteRenderer>().sortingOrder = -2;
                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                    trans.GetComponent<SpriteRenderer>().sprite = ArrowSprites[3];

                    trans.GetComponent<SpriteRenderer>().color = Color.white;
                    trans.localScale = Vector3.one * 0.32f;
                    trans.localEulerAngles = new Vector3(0, 0, 90);

                    trans.GetComponent<BoxCollider2D>().size = new Vector3(1.8f, 2.56f);
                }

                if (trans.tag == "GravityUp")
                {
                    Destroy(trans.GetComponent<BoxCollider2D>());
                    trans.gameObject.AddComponent<PolygonCollider2D>();
                    trans.GetComponent<PolygonCollider2D>().isTrigger = true;
                    trans.GetComponent<PolygonCollider2D>().points = ArrowsPoints;

                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = -2;
                    trans.GetComponent<SpriteRenderer>().sprite = ArrowSprites[0];

                    trans.GetComponent<SpriteRenderer>().color = Color.white;
                    // The up arrow is flipped with a negative y scale instead of being rotated.
                    trans.localScale = new Vector3(1, -1, 1) * 0.32f;

                    trans.GetComponent<BoxCollider2D>().size = new Vector3(1.8f, 2.56f);
                }

                if (trans.tag == "GravityDown")
                {
                    Destroy(trans.GetComponent<BoxCollider2D>());
                    trans.gameObject.AddComponent<PolygonCollider2D>();
                    trans.GetComponent<PolygonCollider2D>().isTrigger = true;
                    trans.GetComponent<PolygonCollider2D>().points = ArrowsPoints;

                    trans.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                    trans.GetComponent<SpriteRenderer>().sortingOrder = -2;
                    trans.GetComponent<SpriteRenderer>().sprite = ArrowSprites[1];

                    trans.GetComponent<SpriteRenderer>().color = Color.white;
                    trans.localScale = Vector3.one * 0.32f;
                    trans.GetComponent<BoxCollider2D>().size = new Vector3(1.8f, 2.56f);
                }

                if (trans.tag == "key")
                {
                    keylist.Add(trans);
                }
                if (trans.tag == "Area")
                {
                    boxAreaCount += 1;
                }

                if (trans.tag == "ClosedSting")
                {
                    closedStingsList.Add(trans);
                }

                if (trans.tag == "sting")
                {
                    stingsList.Add(trans);
                }

                if (trans.tag == "ClosedLaser")
                {
                    closedLasersList.Add(trans);
                }

                if (trans.name == "floors")
                {
                    // The child named "floors" gets a WhiteSideCreater that is handed the
                    // whiteSide prefab.
                    trans.gameObject.AddComponent<WhiteSideCreater>().whiteSide = whiteSide;
                }

                // Floors, moving floors, barriers and doors all go to layer 11; floors are also
                // collected in the floors list.
                if (trans.tag == "floor" || trans.tag == "MovingFloor")
                {
                    trans.gameObject.layer = 11;
                    floors.Add(trans.gameObject);
                }

                if (trans.tag == "Barrier")
                {
                    trans.gameObject.layer = 11;
                }
                if (trans.tag == "door")
                {
                    trans.gameObject.layer = 11;
                }

                if (GlobalValue.currentLevel == 101)
                {
                    if (trans.GetComponent<SpriteRenderer>() != null)
                    {
                        fadeObjs.Add(trans.gameObject);
                    }
                }
            }

            // The background particle effect goes under the scene object named "Canvas".
            GameObject bg_Particle = Instantiate(Bg_ParticleSystem, GameObject.Find("Canvas").transform);
            bg_Particle.name = "bgparticle";
            isGameStarted = true;

            // This first border becomes the top strip, and is positioned after the side borders
            // are made.
            GameObject tempobj = Instantiate(boarderBg);
            float xBoard = 0;
            // Side borders sit at ±27.45 on iPhone X layouts, and otherwise 7.68 beyond
            // GlobalValue.BoarderPosX on each side.
            if (GlobalValue.isIphoneX)
            {
                xBoard = 27.45f;
                GameObject tempobj1 = Instantiate(boarderBg);
                tempobj1.transform.SetParent(this.transform);
                tempobj1.transform.localPosition = new Vector3(xBoard, 0, 0);
                tempobj1.transform.localScale = new Vector3(3f, 10, 1);

                GameObject tempobj2 = Instantiate(boarderBg);
                tempobj2.transform.SetParent(this.transform);
                tempobj2.transform.localPosition = new Vector3(-xBoard, 0, 0);
                tempobj2.transform.localScale = new Vector3(3f, 10, 1);
            }
            else
            {
                GameObject tempobj3 = Instantiate(boarderBg);
                tempobj3.transform.SetParent(this.transform);
                tempobj3.transform.localPosition = new Vector3(GlobalValue.BoarderPosX + 7.68f, 0, 0);
                tempobj3.transform.localScale = new Vector3(3f, 10, 1);

                GameObject tempobj4 = Instantiate(boarderBg);
                tempobj4.transform.SetParent(this.transform);
                tempobj4.transform.localPosition = new Vector3(-GlobalValue.BoarderPosX - 7.68f, 0, 0);
                tempobj4.transform.localScale = new Vector3(3f, 10, 1);
            }

            tempobj.transform.SetParent(this.transform);
            tempobj.transform.localPosition = new Vector3(0, 15.12f, 0);
            tempobj.transform.localScale = new Vector3(10f, 2, 1);

            // Bottom strip, mirroring the top one at y = -15.12 with the same 10 by 2 scale.
            GameObject tempobj11 = Instantiate(boarderBg);
            tempobj11.transform.SetParent(this.transform);
            tempobj11.transform.localPosition = new Vector3(0, -15.12f, 0);
            tempobj11.transform.localScale = new Vector3(10f, 2, 1);
        });
    }

    #region attributes
    /// <summary>
    /// Square collider outline 1.2 units wide, added to the player only after its scale-in
    /// completes.
    /// </summary>
    private Vector2[] playersPoints = new Vector2[4] {
        new Vector2(-0.6f,0.6f), new Vector2(-0.6f,-0.6f), new Vector2(0.6f,-0.6f), new Vector2(0.6f,0.6f)
    };
    #endregion
}
