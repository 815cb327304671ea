/*
 * Moves a 2D character whose "down" can point in any of four directions. Each frame, Update casts
 * fans of rays along the current Physics2D.gravity to set the ground, box and wall flags, and it
 * latches the jump key. FixedUpdate turns held keys into velocity along the current walking axis,
 * applies a latched jump, and wraps the body to the opposite edge once it passes a border. Trigger
 * contacts rotate the body and rewrite the global gravity, jump direction and walking axis; they
 * also open doors, count keys and play the ending. Touching sting-tagged colliders reloads the
 * "GameOn" scene. Start reads ButtonManager, LevelManager and GlobalValue instances, so those must
 * already exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour
{
    public static PlayerController instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Set to -1 when gravity is switched to point left or up, and to 1 for right or down,
    /// alongside RotationZ.
    /// </summary>
    public int reverseDir = 1;
    public Vector3 originalScale;

    public int curBoxAreaCount;
    /// <summary>
    /// Copied from LevelManager in Start, while curVickeyCount below is incremented by each
    /// "mVictoryKey" trigger.
    /// </summary>
    public int _mVickeyCount;
    public int curVickeyCount;


    public Rigidbody2D rigid2d;

    /// <summary>
    /// Horizontal wrap limit in local space, set in Start from the border plus, in levels with
    /// boxes, an extra margin.
    /// </summary>
    private float instantX;
    private float instantY;
    float offsetX;

    public float RotationZ;
    public float speed = 5;
    public float jumpForce;
    /// <summary>
    /// Impulse pushed along the new gravity at the moment it is switched, so the body starts
    /// falling at once.
    /// </summary>
    float GravityForce = 550f;
    public float BoarderPosX;
    public float BoarderPosY;
    public KeyCode LeftCode;
    public KeyCode RightCode;
    public KeyCode JumpCode;
    public float originGravityScale;
    /// <summary>
    /// Unit jump direction, always opposite to gravity; e.g. gravity (10, 0) gives (-1, 0), and
    /// FixedUpdate scales it by jumpForce.
    /// </summary>
    public float horizontalJump = 0f,verticalJump = 1f;

    /// <summary>
    /// True while gravity is vertical, so the left and right keys drive x; false makes them drive y
    /// instead.
    /// </summary>
    public bool isHorizontalMove = true;

    public bool isDead;
    public bool isOnBox;

    public bool isJumping;
    public bool isGround;

    public bool isNextToFloor;
    /// <summary>
    /// Raised when gravity switches and cleared by Update on landing; while it is raised,
    /// FixedUpdate ignores the steering keys.
    /// </summary>
    public bool isFalling;
    /// <summary>
    /// When raised, the first grounded Update zeroes velocity and clears it.
    /// </summary>
    public bool isClickJump;
    // Set in Update, where key presses are seen each frame, and read by the next physics step.
    private bool isJumpKeyDown;


    /// <summary>
    /// Half-width of the ray fans: rays start at +0.492 and step to -0.492 across the axis
    /// perpendicular to gravity.
    /// </summary>
    float range = .492f;
    public GameObject curBox;


    static PlayerController mInstance;
    /// <summary>
    /// Publishes the singleton and caches the Rigidbody2D before any Start runs, because Start
    /// configures rigid2d.
    /// </summary>
    void Awake()
    {
        mInstance = this;

        rigid2d = transform.GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Maps 0 to 3 onto corner direction pairs; any other value yields two zero vectors.
    /// </summary>
    public Vector3[] ReturnRayCastDiretion(int tempint)
    {


        switch (tempint)
        {
            //      left - down         right  -  down

            case 0:
                return new Vector3[] { Vector3.left, Vector3.down };
            case 1:
                return new Vector3[] { Vector3.right, Vector3.down };
            case 2:
                return new Vector3[] { Vector3.right, Vector3.up };
            case 3:
                return new Vector3[] { Vector3.left, Vector3.up };
        }
        return new Vector3[] { Vector3.zero, Vector3.zero };
    }


    // Use this for initialization
    void Start()
    {

        speed  = ButtonManager.instance.speed;
        originalScale = transform.localScale;
        _mVickeyCount = LevelManager.instance.mVicKeyCount;


        rigid2d.drag = 1f;
        rigid2d.gravityScale = 3f;
        // Records the starting scale of 3 before any Barrier trigger sets gravityScale to 0.
        originGravityScale = rigid2d.gravityScale;
        jumpForce = 615f;
        horizontalJump = 0f;
        verticalJump = 1f;
        LeftCode = KeyCode.A;
        RightCode = KeyCode.D;
        JumpCode = KeyCode.Space;

        offsetX = .48f;
        // Widens the global border by half a cell, offsetX = 0.48, e.g. a global 5 becomes 5.48.
        BoarderPosX = GlobalValue.BoarderPosX + offsetX;
        BoarderPosY = GlobalValue.BoarderPosY;

        // Levels with boxes push the wrap point 1.28 further out, e.g. 5.48 becomes 6.76.
        if(LevelManager.instance.boxCount > 0)
        {

            instantX = 1.28f + BoarderPosX;
        }
        else
        {
            instantX = BoarderPosX;
        }
    }

    /// <summary>
    /// Returns force along the direction 90° from gravity: left maps to down, right to up, up to
    /// left. Down, zero and any diagonal gravity fall through to right, because Vector2 equality
    /// tolerates only tiny differences.
    /// </summary>
    public Vector2 AddReverseForce(Vector2 gravity, float force)
    {

        print("enter Add Force method");
        print("force is : " + force);
        print("gravity.normalized  : " + gravity.normalized);
        if (gravity.normalized == Vector2.left)
        {
            return Vector2.down * force;
        }
        else if (gravity.normalized == Vector2.right)
        {
            return Vector2.up * force;
        }
        else if (gravity.normalized == Vector2.up)
        {
            return Vector2.left * force;
        }
        else
        {
            return Vector2.right * force;
        }
    }

    // Update is called once per frame
    void Update()
    {






        // Ground is sampled first because isJumping and the isFalling reset both depend on it.
        // IsGround also reads the previous frame's isGround to detect a landing.
        isGround = IsGround(Physics2D.gravity);
        isJumping = !isGround;

        if (isFalling && isGround)
        {
            isFalling = false;
        }

        isOnBox = IsOnBox(Physics2D.gravity);
        isNextToFloor = IsNextToFloor(Physics2D.gravity);

        if (isClickJump && isGround)
        {
            rigid2d.velocity = Vector2.zero;
            isClickJump = false;
        }

        // GetKeyDown is only reliable in Update, and FixedUpdate may run zero or several times per
        // frame, so the press is held here until the next physics step consumes it.
        if (Input.GetKeyDown(JumpCode))
        {
            isJumpKeyDown = true;
        }

    }
    /// <summary>
    /// Casts 9 rays, 0.123 apart, from +0.492 to -0.492 across the body, 0.52 long along gravity on
    /// the "Down" layer. The first hit tagged "box" becomes curBox; on false, curBox keeps its last
    /// value.
    /// </summary>
    bool IsOnBox(Vector2 gravity)
    {
        RaycastHit2D[] hit2D = new RaycastHit2D[9];

        Vector2 curPos = transform.position;
        Vector2 dir = gravity.normalized;


        // For vertical gravity the fan spreads along x, otherwise along y.
        if (dir == Vector2.up || dir == Vector2.down)
        {
            for (int i = 0; i < hit2D.Length; i++)
                hit2D[i] = Physics2D.Raycast(curPos + Vector2.right * range - Vector2.right * range * 2 / 8 * i, dir, 0.52f, 1 << LayerMask.NameToLayer("Down"));
        }
        else
        {
            for (int i = 0; i < hit2D.Length; i++)
                hit2D[i] = Physics2D.Raycast(curPos + Vector2.up  * range - Vector2.up * range * 2 / 8 * i, dir,0.52f,1 << LayerMask.NameToLayer("Down"));
        }



        for (int i = 0; i < hit2D.Length; i++)
        {
            if (hit2D[i])
            {
                if (hit2D[i].collider.tag == "box")
                {
                    curBox = hit2D[i].collider.gameObject;

                    return true;

                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses 17 rays spaced 0.0615 apart, same length and layer as IsOnBox. Any of five tags counts
    /// as ground. On the first grounded result, while the field isGround is still false, velocity
    /// is zeroed so the landing does not carry momentum.
    /// </summary>
    bool IsGround(Vector2 gravity)
    {
        RaycastHit2D[] hit2D = new RaycastHit2D[17];

        Vector2 curPos = transform.position;
        Vector2 dir = gravity.normalized;


        if (dir == Vector2.up || dir == Vector2.down)
        {
            for (int i = 0; i < hit2D.Length; i++)
            {

                hit2D[i] = Physics2D.Raycast(curPos + Vector2.right * range - Vector2.right * range * 2 / 16 * i, dir, 0.52f, 1 << LayerMask.NameToLayer("Down"));

                Debug.DrawLine(curPos + Vector2.right * range - Vector2.right * range * 2 / 16 * i,
                                curPos + Vector2.right * range - Vector2.right * range * 2 / 16 * i - new Vector2(0, .52f));

            }
        }
        else
        {
            for (int i = 0; i < hit2D.Length; i++)
            {

                hit2D[i] = Physics2D.Raycast(curPos + Vector2.up * range - Vector2.up * range * 2 / 16 * i, dir, 0.52f, 1 << LayerMask.NameToLayer("Down"));

                Debug.DrawLine(curPos + Vector2.right * range - Vector2.right * range * 2 / 16 * i,
                                curPos + Vector2.right * range - Vector2.right * range * 2 / 16 * i - new Vector2(0, .52f));
            }
        }



        for (int i = 0; i < hit2D.Length; i++)
        {
            if (hit2D[i])
            {

                if (hit2D[i].collider.tag == "floor" || hit2D[i].collider.tag == "MovingFloor" || hit2D[i].collider.tag == "Barrier" || hit2D[i].collider.tag == "box" || hit2D[i].collider.tag == "door")
                {
                    if (!isGround)
                    {
                        rigid2d.velocity = Vector2.zero;
                    }
                    return true;

                }
            }
        }
        return false;
    }

    /// <summary>
    /// Casts five rays to each side, perpendicular to gravity, 0.5 long, from offsets +0.48, +0.24,
    /// 0, -0.24 and -0.48 along the gravity axis. Unlike IsGround, boxes and barriers do not count.
    /// </summary>
    bool IsNextToFloor(Vector2 gravity)
    {
        RaycastHit2D[] hit2D = new RaycastHit2D[10];

        Vector2 curPos = transform.position;
        Vector2 dir = gravity.normalized;


        if (dir == Vector2.up || dir == Vector2.down)
        {

            for (int i = 0; i < 5; i++)
            {

                hit2D[i] = Physics2D.Raycast(curPos +  Vector2.up * .48f - Vector2.up * .24f * i, Vector2.right, 0.5f, 1 << LayerMask.NameToLayer("Down"));
            }


            for (int i = 5; i < 10; i++)
            {

                hit2D[i] = Physics2D.Raycast(curPos + Vector2.up * .48f - Vector2.up * .24f * (i - 5), Vector2.left, 0.5f, 1 << LayerMask.NameToLayer("Down"));
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                hit2D[i] = Physics2D.Raycast(curPos + Vector2.right * .48f - Vector2.right * .24f * i, Vector2.up, 0.5f, 1 << LayerMask.NameToLayer("Down"));
            }


            for (int i = 5; i < 10; i++)
            {
                hit2D[i] = Physics2D.Raycast(curPos + Vector2.right * .48f - Vector2.right * .24f * (i - 5), Vector2.down, 0.5f, 1 << LayerMask.NameToLayer("Down"));
            }
        }



        for (int i = 0; i < hit2D.Length; i++)
        {
            if (hit2D[i])
            {

                if (hit2D[i].collider.tag == "floor" || hit2D[i].collider.tag == "MovingFloor" || hit2D[i].collider.tag == "door")
                {
                    return true;

                }
            }
        }
        return false;
    }

    private void FixedUpdate()
    {


        // Left sets -speed on x, or on y when gravity is sideways. Right is handled after, so with
        // both held it wins.
        if (Input.GetKey(LeftCode))
        {

            if (!isFalling)
            {
                if (!isHorizontalMove)
                {

                    rigid2d.velocity = new Vector2(rigid2d.velocity.x, -speed);
                }
                else
                {

                    rigid2d.velocity = new Vector2(- speed, rigid2d.velocity.y);
                }
            }
            
            
        }
        if (Input.GetKey(RightCode))
        {


            if(!isFalling)
            {

                if (!isHorizontalMove)
                {

                    rigid2d.velocity = new Vector2(rigid2d.velocity.x, speed);
                }
                else
                {

                    rigid2d.velocity = new Vector2(speed, rigid2d.velocity.y);
                }
                
            }
            
        }

        // The jump fires only from the ground, applying (horizontalJump, verticalJump) × 615 as a
        // force.
        if (isJumpKeyDown &&  !isJumping && isGround)
        {
           isJumping = true;
            rigid2d.AddForce(new Vector2(horizontalJump ,verticalJump) * jumpForce);
        }
        // Cleared on every step, so a press made while airborne is dropped rather than stored for
        // landing.
        isJumpKeyDown = false;

        // Past +instantX while moving right, the body reappears at -instantX + 0.02, e.g. instantX
        // 5.48 sends x 5.5 to -5.46. The 0.02 inset and the velocity test keep the opposite check
        // from firing straight back.
        if(transform.localPosition.x > instantX)
        {

            if(rigid2d.velocity.x > 0)
            {
                Vector2 newPos = new Vector2(-instantX + 0.02f, transform.localPosition.y);
                print("newPos : " + newPos);
                transform.localPosition = newPos;
            }
            
        }

        if (transform.localPosition.x < -instantX )
        {
            if (rigid2d.velocity.x < 0)
            {
                Vector2 newPos = new Vector2(instantX - .02f, transform.localPosition.y);
                transform.localPosition = newPos;
            }
        }


        // Vertical wraps check no velocity. The body lands exactly on the opposite border, which
        // the strict comparison below does not treat as out of range.
        if(transform.localPosition.y > BoarderPosY)
        {
            Vector2 newPos = new Vector2(transform.localPosition.x, -BoarderPosY);
            transform.localPosition = newPos;
        }


        if (transform.localPosition.y < -BoarderPosY)
        {
            Vector2 newPos = new Vector2(transform.localPosition.x, BoarderPosY);
            transform.localPosition = newPos;
        }

        // With no finger on the screen and the body grounded, velocity is zeroed after the key
        // handling above.
        if (Input.touchCount == 0 && isGround)
        {
            rigid2d.velocity = Vector2.zero;

        }


    }

    /// <summary>
    /// Tags and names are tested as one else-if chain; GiftKey and Barrier are separate ifs and can
    /// also fire for the same collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "mVictoryKey")
        {
                curVickeyCount++;

            print("curVickeyCount   : " + curVickeyCount);
        }
        else if (collision.name == "GreenOrganButtons")
        {
            // Swaps the button's two child visuals, and the collider is disabled at the end so the
            // button fires once.
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(true);

            print("sting missed");
            for (int i = 0; i < LevelManager.instance.closedStingsList.Count; i++)
            {
                

                LevelManager.instance.closedStingsList[i].DOScaleX(0, .5f);
            }

            // Destroys the stings' parent at 0.51 s, just after the 0.5 s shrink tweens finish.
            Destroy(LevelManager.instance.closedStingsList[0].parent.gameObject, .51f);

            collision.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (collision.name == "RedOrganButtons")
        {
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(true);

            print("laser missed");

            for (int i = 0; i < LevelManager.instance.closedLasersList.Count; i++)
            {
                LevelManager.instance.closedLasersList[i].DOScale(0, .5f);
                if(LevelManager.instance.closedLasersList[i].tag == "ClosedLaser")
                {

                    if(LevelManager.instance.closedLasersList[i].childCount != 0)
                    
                        LevelManager.instance.closedLasersList[i].GetChild(1).GetComponent<LaserControl>().stopRaycast = true;


                }
            }

            collision.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (collision.tag == "GravityRight" && Physics2D.gravity.normalized != Vector2.right)
        {
            BoxController.instance.isfalling = true;

            SoundManager.instance.GravityChangeSource.Play();

            isFalling = true;
            RotationZ = 90f;
            reverseDir = 1;
            transform.localEulerAngles = new Vector3(0, 0, RotationZ);
            isHorizontalMove = false;
            horizontalJump = -1;
            verticalJump = 0;
            rigid2d.velocity = Vector2.zero;
            Physics2D.gravity = new Vector2(10, 0);
            rigid2d.AddForce(Vector2.right * GravityForce);
        }
        else if (collision.tag == "GravityLeft" && Physics2D.gravity.normalized != Vector2.left)
        {
            BoxController.instance.isfalling = true;

            SoundManager.instance.GravityChangeSource.Play();

            isFalling = true;
            RotationZ = -90f;
            reverseDir = -1;
            transform.localEulerAngles = new Vector3(0, 0, RotationZ);
            isHorizontalMove = false;
            horizontalJump = 1;
            verticalJump = 0;
            rigid2d.velocity = Vector2.zero;
            Physics2D.gravity = new Vector2(-10, 0);
            rigid2d.AddForce(Vector2.left * GravityForce);
        }
        else if (collision.tag == "GravityDown" && Physics2D.gravity.normalized != Vector2.down)
        {
            BoxController.instance.isfalling = true;

            SoundManager.instance.GravityChangeSource.Play();

            isFalling = true;
            RotationZ = 0;
            reverseDir = 1;
            transform.localEulerAngles = new Vector3(0, 0, RotationZ);
            isHorizontalMove = true;
            horizontalJump = 0;
            verticalJump = 1;
            rigid2d.velocity = Vector2.zero;
            Physics2D.gravity = new Vector2(0, -10);
            rigid2d.AddForce(Vector2.down * GravityForce);
        }
        else if (collision.tag == "GravityUp" && Physics2D.gravity.normalized != Vector2.up)
        {
            BoxController.instance.isfalling = true;

            SoundManager.instance.GravityChangeSource.Play();

            isFalling = true;
            RotationZ = 180f;
            reverseDir = -1;
            transform.localEulerAngles = new Vector3(0, 0, RotationZ);
            isHorizontalMove = true;
            horizontalJump = 0;
            verticalJump = -1;
            rigid2d.velocity = Vector2.zero;

            Physics2D.gravity = new Vector2(0, 10);
            rigid2d.AddForce(Vector2.up * GravityForce);
        }
        else if (collision.name == "YellowKey")
        {
            SoundManager.instance.DoorOpenSource.Play();

            GameObject.Find("YellowDoor").transform.DOScale(0, 1);
            collision.transform.DOScale(0, .5f);


            Destroy(collision.gameObject, 1);



        }
        else if (collision.name == "BlueKey")
        {
            SoundManager.instance.DoorOpenSource.Play();

            GameObject.Find("BlueDoor").transform.DOScale(0, 1);
            collision.transform.DOScale(0, .5f);


            Destroy(collision.gameObject, 1);


        }
        else if (collision.name == "GrayKey")
        {
            SoundManager.instance.DoorOpenSource.Play();

            GameObject.Find("GrayDoor").transform.DOScale(0, 1);
            collision.transform.DOScale(0, .5f);


            Destroy(collision.gameObject, 1);

        }

        // Ending sequence: hide the UI, store the level choice, and remove the collider so it
        // cannot retrigger. The player shrinks and its body becomes static. A spawned gift sprite
        // then moves toward (0, 2.65); as it starts, the fade objects go transparent and the
        // sprite scales up. When the scale finishes, the ending UI and particles appear.
        if (collision.name == "GiftKey")
        {

            LevelManager.instance.GameOnUIbtns.GetComponent<CanvasGroup>().alpha = 0f;
            PlayerPrefs.SetInt("LastChoseLevelCount", 1);


            Destroy(collision.GetComponent<CircleCollider2D>());

            transform.DOScale(0, .5f).OnComplete(() =>
            {

                GameObject.Find("2DLight1").transform.localPosition = new Vector3(0, 10.1f, 10);


            });


            rigid2d.bodyType = RigidbodyType2D.Static;
            collision.transform.localScale = Vector3.zero;
            GameObject giftui = new GameObject("giftui");
            giftui.AddComponent<SpriteRenderer>();
            giftui.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprite/Icon/GiftUI", typeof(Sprite)) as Sprite;
            giftui.GetComponent<SpriteRenderer>().sortingLayerName = "UI";
            giftui.transform.SetParent(collision.transform.parent);
            giftui.transform.localScale = Vector3.one * 0.25f;
            giftui.transform.localPosition = collision.transform.localPosition;

            giftui.transform.DOMove(new Vector3(0, 2.65f, 0), 1).OnStart(() =>
            {
                for (int i = 0; i < LevelManager.instance.fadeObjs.Count; i++)
                {
                    Color color = LevelManager.instance.fadeObjs[i].transform.GetComponent<SpriteRenderer>().color;

                    LevelManager.instance.fadeObjs[i].transform.GetComponent<SpriteRenderer>().DOColor(new Color(color.r, color.g, color.b, 0), 1);
                }

                giftui.transform.DOScale(new Vector3(3, 3.3f, 1), 1).OnComplete(() =>
                {

                    giftui.SetActive(false);
                    LevelManager.instance.endingUi.SetActive(true);
                    SoundManager.instance.GiftSource.Play();
                    GameObject.Find("bgparticle").SetActive(false);
                    LevelManager.instance.Ending_Particles.SetActive(true);
                });
            });

        }

        if (collision.tag == "Barrier")
        {
            rigid2d.gravityScale = 0;
        }
    }

    /// <summary>
    /// Coroutine: must be run with StartCoroutine; it waits time seconds, then shrinks the lock
    /// over 1 s.
    /// </summary>
    IEnumerator ShrinkDoorLock(float time,GameObject _lock)
    {

        yield return new WaitForSeconds(time);
        _lock.transform.DOScale(0, 1);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "RemovedSting" || collision.collider.tag == "ClosedSting" || collision.collider.tag == "FixedSting" || collision.collider.tag == "sting")
        {
            // isDead makes repeated sting contacts during the 1 s transition play the sound and
            // start the tween only once.
            if (!isDead)
            {

                SoundManager.instance.DeadSource.Play();
                // StartBg is squashed to zero height and grown to 10 over 1 s, and the scene
                // reloads when it completes.
                LevelManager.instance.StartBg.transform.localScale = new Vector3(10, 0, 1);
                LevelManager.instance.StartBg.transform.DOScaleY(10, 1).OnComplete(() =>
                {
                    LevelManager.instance.isChangedScene = true;
                    SceneManager.LoadScene("GameOn");

                });
                isDead = true;
                LevelManager.instance.isGameStarted = false;

            }

        }
    }


    /// <summary>
    /// Coroutine that reloads "GameOn" after time seconds; it only runs when started with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator DelayLoadScene(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("GameOn");

    }

    private void LateUpdate()
    {
        // Snaps speeds at or below 0.35 to zero once per frame, so the body stops instead of
        // creeping.
        if (rigid2d.velocity.magnitude <= 0.35f && rigid2d.velocity != Vector2.zero)
            rigid2d.velocity = Vector2.zero;
    }
}
