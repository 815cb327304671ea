/*
 * Moves a physics box in one of two ways. With a z scale of 2, the box swings like a pendulum
 * around a rope object found by name, and the rope turns with it. It also wraps across the level
 * borders taken from GlobalValue. A barrier of the box's own colour becomes passable: the velocity
 * saved in LateUpdate is restored and the barrier is switched to a trigger until the box leaves
 * it. A barrier of the other colour stops or weighs the box down. Organ-button triggers shrink and
 * destroy the sting or laser objects held in LevelManager's lists.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BoxController : MonoBehaviour
{
    #region
    public bool needToShake;
    private float pi = 3.14f;
    private float radius;
    public int angleSign = -1;
    public int speedSign = -1;
    public float tempangle = -90f;
    private float instantX;
    private float instantY;
    private float offsetX;
    private float offsetY;
    public Vector2 curVelocity;
    private float centerPosX;
    private float centerPosY;
    private float centerPosZ;
    public float anglespeed;
    private float _anglespeed;
    public float offset;
    public float range = 0.68f;
    private float BoarderPosX;
    private float BoarderPosY;
    public bool isfalling;
    #endregion
    private GameObject redrope;
    private GameObject greenrope;
    private GameObject currope;
    #region
    /// <summary>
    /// Set in Awake by every BoxController, so with two boxes in a scene it refers to whichever
    /// awoke last.
    /// </summary>
    private static BoxController mInstance;
    public static BoxController instance
    {
        get { return mInstance; }
    }
    #endregion
    private void Awake()
    {
        mInstance = this;
    }
    // Start is called before the first frame update
    private void Start()
    {
        // A z scale of 2 marks a swinging box. Only the RedBox and GreenBox names pick a rope and
        // a starting angular speed in degrees per second, and that speed is also the upper bound
        // the speed ramps back to.
        if (transform.localScale.z == 2)
        {
            needToShake = true;
            if (transform.name == "RedBox")
            {
                redrope = GameObject.Find("RedBoxRopes");
                currope = redrope;
                _anglespeed = 50;
                anglespeed = _anglespeed;
            }
            else if (transform.name == "GreenBox")
            {
                greenrope = GameObject.Find("GreenBoxRopes");
                currope = greenrope;
                _anglespeed = 40;
                anglespeed = _anglespeed;
            }
            // The rope object is the pivot: the swing radius is its local distance to the box, and
            // its local position is the circle's centre.
            radius = Vector3.Distance(currope.transform.localPosition, transform.localPosition);
            centerPosX = currope.transform.localPosition.x;
            centerPosY = currope.transform.localPosition.y;
            centerPosZ = currope.transform.localPosition.z;
        }
        // The wrap limit is the global border plus half the scaled collider width plus 0.37. The
        // re-entry point instantX lies only half a width past the border, so a wrapped box lands
        // 0.37 inside the opposite limit and does not wrap straight back. Example: width 1, scale
        // 1 and border 8 give a limit of 8.87 and re-entry at ±8.5.
        offsetX = GetComponent<BoxCollider2D>().size.x * transform.localScale.x / 2 + 0.37f;
        offsetY = GetComponent<BoxCollider2D>().size.y * transform.localScale.y;
        BoarderPosX = GlobalValue.BoarderPosX + offsetX;
        BoarderPosY = GlobalValue.BoarderPosY;
        instantX = GlobalValue.BoarderPosX + GetComponent<BoxCollider2D>().size.x * transform.localScale.x / 2;
        instantY = GlobalValue.BoarderPosY + GetComponent<BoxCollider2D>().size.y * transform.localScale.y;
    }

    /// <summary>
    /// Hitting the barrier of its own colour restores the velocity saved in the previous
    /// LateUpdate, which undoes the stop from the impact. It then turns the barrier into a trigger
    /// so the box passes through, and OnTriggerExit2D makes the barrier solid again.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.name == "RedBarrier" && transform.name == "RedBox")
        {
            GetComponent<Rigidbody2D>().velocity = curVelocity;
            collision.transform.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        else if (collision.transform.name == "GreenBarrier" && transform.name == "GreenBox")
        {
            GetComponent<Rigidbody2D>().velocity = curVelocity;
            collision.transform.GetComponent<BoxCollider2D>().isTrigger = true;
        }
    }

    /// <summary>
    /// Waits the given seconds, then makes the barrier solid again and resets the player's gravity
    /// to PlayerController's original value.
    /// </summary>
    private IEnumerator ReturnStatus(float time, GameObject barrier, GameObject player)
    {
        yield return new WaitForSeconds(time);
        barrier.transform.GetComponent<BoxCollider2D>().isTrigger = false;
        player.transform.GetComponent<Rigidbody2D>().gravityScale = PlayerController.instance.originGravityScale;
    }
    /// <summary>
    /// While resting on the barrier of the other colour, a gravity scale of 15 presses the box
    /// firmly against it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.name == "RedBarrier" && transform.name == "GreenBox")
        {
            GetComponent<Rigidbody2D>().gravityScale = 15;
        }
        if (collision.transform.name == "GreenBarrier" && transform.name == "RedBox")
        {
            GetComponent<Rigidbody2D>().gravityScale = 15;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "GreenOrganButtons")
        {
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(true);
            print("sting missed");
            // Every closed sting shrinks to zero width over one second. The parent of the first
            // sting is destroyed at 1.1 s, after the tweens end, so the list must not be empty
            // here.
            for (int i = 0; i < LevelManager.instance.closedStingsList.Count; i++)
            {
                LevelManager.instance.closedStingsList[i].DOScaleX(0, 1);
            }
            Destroy(LevelManager.instance.closedStingsList[0].parent.gameObject, 1.1f);
            // Disabling the button's collider makes the press happen only once.
            collision.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (collision.name == "RedOrganButtons")
        {
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < LevelManager.instance.closedLasersList.Count; i++)
            {
                LevelManager.instance.closedLasersList[i].DOScale(0, 1);
                Destroy(LevelManager.instance.closedLasersList[i].gameObject, 1.1f);
            }
            collision.GetComponent<BoxCollider2D>().enabled = false;
        }

        // The other colour's barrier is a trigger only while the matching box has opened it. The
        // wrong box is then stopped and held weightless where it is, instead of falling through.
        if (collision.transform.name == "RedBarrier" && transform.name == "GreenBox")
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        if (collision.transform.name == "GreenBarrier" && transform.name == "RedBox")
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any Barrier-tagged trigger makes it solid and resets the player's gravity. With
        // two boxes in the level, the other box gets gravity 15 again, undoing the zero set in
        // OnTriggerEnter2D.
        if (collision.tag == "Barrier")
        {
            collision.transform.GetComponent<BoxCollider2D>().isTrigger = false;
            GameObject.Find("player").transform.GetComponent<Rigidbody2D>().gravityScale = PlayerController.instance.originGravityScale;
            if (LevelManager.instance.boxCount == 2)
            {
                if (transform.name == "RedBox")
                {
                    LevelManager.instance._greenbox.GetComponent<Rigidbody2D>().gravityScale = 15;
                }
                else if (transform.name == "GreenBox")
                {
                    LevelManager.instance._redbox.GetComponent<Rigidbody2D>().gravityScale = 15;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isfalling)
        {
            // One-shot push of 5 along the gravity direction, cleared straight away so it acts on
            // a single frame only.
            GetComponent<Rigidbody2D>().AddForce(Physics2D.gravity.normalized * 5);
            isfalling = false;
        }
        if (needToShake)
        {
            // Speed ramps by 33 degrees per second each second, down to about 0 and then back up
            // toward the start speed. Reaching the low end flips the swing direction, based on
            // which side of -90 (straight below) the angle is on. Example: a start speed of 50
            // reaches the (int) threshold of 2 after about 1.45 s.
            anglespeed += Time.deltaTime * speedSign * 33;
            // The ends are open, so a frame with a large deltaTime that steps past 0 or past the
            // starting value still turns the speed back.
            if ((int)anglespeed <= 2)
            {
                speedSign = 1;
                if (tempangle > -270 && tempangle < -90)
                {
                    angleSign = 1;
                }
                else if (tempangle > -90 && tempangle < 90)
                {
                    angleSign = -1;
                }
            }
            else if ((int)anglespeed >= _anglespeed - 5)
            {
                speedSign = -1;
            }
            tempangle += anglespeed * Time.deltaTime * angleSign;
            // Places the box on the circle around the pivot, converting tempangle from degrees
            // with the pi field. At -90 the box hangs about straight below the pivot, and the
            // rope's z rotation is set to the same angle.
            transform.localPosition = new Vector3(centerPosX + Mathf.Cos(pi * tempangle / 180) * radius, centerPosY + Mathf.Sin(pi * tempangle / 180) * radius, centerPosZ);
            currope.transform.localEulerAngles = new Vector3(0, 0, tempangle);
        }

        //--------------------boarder
        //right
        if (transform.localPosition.x > BoarderPosX)
        {
            // Wrapping horizontally also zeroes velocity, whereas the vertical wraps below keep
            // it. The box reappears on the opposite side at the mirrored re-entry point.
            transform.localPosition = new Vector2(-instantX, transform.localPosition.y);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        //left
        if (transform.localPosition.x < -BoarderPosX)
        {
            transform.localPosition = new Vector2(instantX, transform.localPosition.y);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        //up
        if (transform.localPosition.y > BoarderPosY)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, -BoarderPosY);
        }
        //down
        if (transform.localPosition.y < -BoarderPosY)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, BoarderPosY);
        }
    }
    private void LateUpdate()
    {
        // Stored after this frame's physics and Update, so OnCollisionEnter2D can restore the
        // velocity from before an impact. Speeds of 0.0001 or less are snapped to zero.
        curVelocity = GetComponent<Rigidbody2D>().velocity;
        if (GetComponent<Rigidbody2D>().velocity.magnitude <= 0.0001f)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
