/*
 * Patrols a saw along one axis over moveRange while spinning its first child. Start turns the
 * initial direction into lower and upper limits, Update reverses at those limits after
 * InspectRay's box check, and FixedUpdate moves the saw unless stopMoving is set. A box within
 * 0.65 units reverses the saw, and stops it for good if the saw is within 0.25 of the matching
 * limit. Touching a living player plays the death sound, grows StartBg and reloads the GameOn
 * scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class HacksawControl : MonoBehaviour
{
    public MoveDirection curDirection;
    public float rotateSpeed;
    public float moveSpeed;
    public float moveRange;

    /// <summary>
    /// Lower and upper limits on the travel axis; for a vertical saw they hold y values, with the
    /// upper one in targetRightPos.
    /// </summary>
    private float targetLeftPos;
    private float targetRightPos;

    public Vector3 direction;
    public Vector3[] originalPos = new Vector3[2];
    public bool stopMoving;
    private float range = 0.25f;
    /// <summary>
    /// Shared by every saw; flags the scene change on LevelManager, then reloads GameOn.
    /// </summary>
    private static TweenCallback reloadLevel = ()=> 
    {
        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("GameOn");
    };
    public void Start()
    {
        curDirection = GetHacksawMoveDirection(direction);
        // The range lies on the side of the start that direction points to. Example: x 2,
        // moveRange 3 and moving left give limits of -1 and 2. A direction other than the four
        // unit vectors leaves both limits at 0.
        if (curDirection == MoveDirection.horizontal)
        {
            if (direction == Vector3.left)
            {
                targetRightPos = transform.localPosition.x;
                targetLeftPos = transform.localPosition.x - moveRange;
                originalPos[0] = new Vector3(transform.localPosition.x - moveRange,transform.localPosition.y,transform.localPosition.z);
                originalPos[1] = transform.localPosition;
            }
            else if (direction == Vector3.right)
            {
                targetRightPos = transform.localPosition.x + moveRange;
                targetLeftPos = transform.localPosition.x;
                originalPos[0] = transform.localPosition;
                originalPos[1] = new Vector3(transform.localPosition.x + moveRange, transform.localPosition.y, transform.localPosition.z);
            }
        }
        else
        {
            if (direction == Vector3.down)
            {
                targetRightPos = transform.localPosition.y;
                targetLeftPos = transform.localPosition.y - moveRange;
                originalPos[0] = new Vector3(transform.localPosition.x, transform.localPosition.y - moveRange, transform.localPosition.z);
                originalPos[1] = transform.localPosition;
            }
            else if (direction == Vector3.up)
            {
                targetRightPos = transform.localPosition.y + moveRange;
                targetLeftPos = transform.localPosition.y;
                originalPos[0] = transform.localPosition;
                originalPos[1] = new Vector3(transform.localPosition.x , transform.localPosition.y + moveRange, transform.localPosition.z);
            }
        }
    }

    private void InspectRay(MoveDirection dir)
    {
        RaycastHit2D[] hit = new RaycastHit2D[2];
        Vector2 start = transform.position;
        if (dir == MoveDirection.vertical)
        {
            // Both rays are 0.65 long and see only the Down layer, so either side can trigger
            // whichever way the saw is moving.
            hit[0] = Physics2D.Raycast(start, Vector2.up, 0.65f, 1 << LayerMask.NameToLayer("Down"));
            hit[1] = Physics2D.Raycast(start, Vector2.down, 0.65f, 1 << LayerMask.NameToLayer("Down"));

            // A box above turns the saw downward. If the saw is also within 0.25 of its upper
            // limit it stops, and nothing in this class clears stopMoving.
            if (hit[0])
            {
                if (hit[0].collider.tag == "box")
                {
                    if (targetRightPos - range < transform.localPosition.y)
                    {
                        if (transform.localPosition.y < targetRightPos + range)
                        {
                            stopMoving = true;
                        }
                    }
                    direction = Vector3.down;
                }
            }

            if (hit[1])
            {
                if(hit[1].collider.tag == "box")
                {
                    if (targetLeftPos - range < transform.localPosition.y)
                    {
                        if (transform.localPosition.y < targetLeftPos + range)
                        {
                            stopMoving = true;
                        }
                    }
                    direction = Vector3.up;
                }
            }
        }
        else
        {
            hit[0] = Physics2D.Raycast(start, Vector2.left, 0.65f, 1 << LayerMask.NameToLayer("Down"));
            hit[1] = Physics2D.Raycast(start, Vector2.right, 0.65f, 1 << LayerMask.NameToLayer("Down"));

            if (hit[0])
            {
                if (hit[0].collider.tag == "box")
                {
                    if (targetLeftPos - range < transform.localPosition.x)
                    {
                        if (transform.localPosition.x < targetLeftPos + range)
                        {
                            stopMoving = true;
                        }
                    }
                    direction = Vector3.right;
                }
            }

            if (hit[1])
            {
                if (hit[1].collider.tag == "box")
                {
                    if (targetRightPos - range < transform.localPosition.x)
                    {
                        if (transform.localPosition.x < targetRightPos + range)
                        {
                            stopMoving = true;
                        }
                    }
                    direction = Vector3.left;
                }
            }
        }
    }

    void Update()
    {
        transform.GetChild(0).Rotate(new Vector3(0, 0, 40) * Time.deltaTime * rotateSpeed);
        InspectRay(curDirection);

        // Runs after InspectRay, so at a limit this check wins. Using > and < lets the saw
        // overshoot a limit by up to one step before turning.
        if (curDirection == MoveDirection.horizontal)
        {
            if (transform.localPosition.x > targetRightPos)
            {
                direction = Vector3.left;
            }
            else if (transform.localPosition.x < targetLeftPos)
            {
                direction = Vector3.right;
            }
        }
        else
        {
            if (transform.localPosition.y > targetRightPos)
            {
                direction = Vector3.down;
            }
            else if (transform.localPosition.y < targetLeftPos)
            {
                direction = Vector3.up;
            }
        }
    }

    public void FixedUpdate()
    {
        if (!stopMoving)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Translate defaults to
            // Space.Self, so direction follows the saw's own axes.
            transform.Translate(direction * Time.deltaTime * moveSpeed);
        }
    }

    public MoveDirection GetHacksawMoveDirection(Vector3 dir)
    {
        // Any vector other than left or right, zero included, counts as vertical.
        if (dir == Vector3.left || dir == Vector3.right)
        {
            return MoveDirection.horizontal;
        }
        else
        {
            return MoveDirection.vertical;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The isDead check makes only the first contact start the death fade. StartBg's y scale
        // grows from 0 to 10 over one second before the reload.
        if (collision.transform.tag == "player" && !PlayerController.instance.isDead)
        {
            SoundManager.instance.DeadSource.Play();
            LevelManager.instance.StartBg.transform.localScale = new Vector3(10, 0, 1);
            LevelManager.instance.StartBg.transform.DOScaleY(10, 1).OnComplete(reloadLevel);
            PlayerController.instance.isDead = true;
            LevelManager.instance.isGameStarted = false;
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
    }
}
