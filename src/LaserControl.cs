/*
 * Draws a laser beam along its parent's facing. While the game runs it raycasts up to 100 units
 * each frame and stretches this object's y scale to the hit distance. A hit on the player stops
 * the game, plays the death sound, grows StartBg and reloads GameOn. A parent with z scale 2 makes
 * the laser timed, alternating off and on phases; otherwise it only re-tweens when the hit
 * changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaserControl : MonoBehaviour
{
    public GameObject lastHitGameObj;
    public bool stopRaycast;
    public bool isInterrupted;
    public float _lastTime;
    public float _shootTime;
    private float lastTime;
    private float shootTime;
    private float shootpoint;
    private Vector3 direction;
    private RaycastHit2D hitsStorage;
    private float pi = Mathf.PI;
    public Transform lastColliderTrans;
    private Transform parent;
    private float lastLaserDic = 100;
    /// <summary>
    /// Static, so one delegate is shared by all lasers; it flags the scene change, then loads
    /// GameOn.
    /// </summary>
    private static TweenCallback reloadLevelOnTimedHit = delegate ()
    {
        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("GameOn");
    };
    private static TweenCallback reloadLevelOnHit = delegate ()
    {
        LevelManager.instance.isChangedScene = true;
        SceneManager.LoadScene("GameOn");
    };

    public Vector3 GetLaserDirection(float angle)
    {
        // The angle is in degrees, converted to radians for the beam direction.
        return new Vector3(Mathf.Cos(pi * angle/180),Mathf.Sin(pi * angle/180));
    }

    private void Start()
    {
        lastTime = _lastTime;
        // The ray starts shootpoint units along the beam from the parent's position. The direction
        // is taken once from the parent's world z angle, so later rotation does not change it.
        shootpoint = transform.localPosition.x;
        parent = transform.parent;
        direction = GetLaserDirection(parent.eulerAngles.z);
        if (parent.localScale.z == 2)
        {
            isInterrupted = true;
        }
    }

    private void Update()
    {
        if (LevelManager.instance.isGameStarted && !stopRaycast)
        {
            hitsStorage = Physics2D.Raycast(parent.position + direction * shootpoint,direction,100);
            if (isInterrupted)
            {
                // shootTime starts at 0, so a timed laser begins in its off phase for _lastTime
                // seconds, then stays on for _shootTime. Example: _lastTime 1 and _shootTime 2
                // give 1 s off, 2 s on, repeating. lastTime only counts down on frames where the
                // ray hits something.
                shootTime -= Time.deltaTime;
                if (hitsStorage)
                {
                    if (shootTime <= 0 && lastTime >= 0)
                    {
                        lastTime -= Time.deltaTime;
                        transform.DOScale(new Vector3(transform.localScale.x, 0, 1), 0.025f);

                        if (lastTime <= 0)
                        {
                            lastTime = _lastTime;
                            shootTime = _shootTime;
                        }
                    }
                    else
                    {
                        // Example: a hit at 6.4 units gives a y scale of 5.
                        transform.DOScale(new Vector3(transform.localScale.x, hitsStorage.distance / 1.28f, 1), 0.025f);
                        if (hitsStorage.collider.tag == "player")
                        {
                            // Clearing isGameStarted stops the raycast from the next frame on, so
                            // the death fade starts once.
                            LevelManager.instance.isGameStarted = false;
                            SoundManager.instance.DeadSource.Play();
                            LevelManager.instance.StartBg.transform.localScale = new Vector3(10, 0, 1);
                            LevelManager.instance.StartBg.transform.DOScaleY(10, 1).OnComplete(reloadLevelOnTimedHit);
                        }
                    }
                }
            }
            else
            {
                // && binds tighter than ||, so this means a hit whose distance or object differs
                // from last time. lastLaserDic starts at the ray length of 100, so the first
                // shorter hit always rescales.
                if (hitsStorage && lastLaserDic != hitsStorage.distance || hitsStorage && lastHitGameObj != hitsStorage.collider.gameObject)
                {
                    lastLaserDic = hitsStorage.distance;
                    lastHitGameObj = hitsStorage.collider.gameObject;
                    lastColliderTrans = hitsStorage.collider.transform;
                    transform.DOScale(new Vector3(transform.localScale.x, hitsStorage.distance / 1.28f, 1), 0.025f);
                    if (hitsStorage.collider.tag == "player")
                    {
                        LevelManager.instance.isGameStarted = false;
                        SoundManager.instance.DeadSource.Play();
                        LevelManager.instance.StartBg.transform.localScale = new Vector3(10, 0, 1);
                        LevelManager.instance.StartBg.transform.DOScaleY(10, 1).OnComplete(reloadLevelOnHit);
                    }
                }
            }
        }
    }
}
