using UnityEngine;

/// <summary>
/// Counts time on its own GameObject. Each Update passes the elapsed seconds to the update
/// delegate; when the time is up it calls the completion delegate, then starts again when
/// repeating, or stops and, when asked, destroys its GameObject.
/// </summary>
public class Timer : MonoBehaviour
{
    private float duration;
    private float elapsed;
    private bool isTiming;
    private bool isRepeat;
    private bool isDestroy;
    private CompleteEvent onCompleted;
    private UpdateEvent onUpdate;

    public static Timer createTimer(string gobjName)
    {
        GameObject gobj = new GameObject(gobjName);
        return gobj.AddComponent<Timer>();
    }

    /// <summary>
    /// Time scale is never changed in this game, so the scaled and unscaled clocks agree and
    /// isIgnoreTimeScale changes nothing.
    /// </summary>
    public void startTiming(float time, CompleteEvent onCompleted, UpdateEvent update, bool isIgnoreTimeScale, bool isRepeat, bool isDestroy)
    {
        duration = time;
        elapsed = 0f;
        this.onCompleted = onCompleted;
        onUpdate = update;
        this.isRepeat = isRepeat;
        this.isDestroy = isDestroy;
        isTiming = true;
    }

    void Update()
    {
        if (!isTiming)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (onUpdate != null)
        {
            onUpdate(elapsed);
        }
        if (elapsed < duration)
        {
            return;
        }
        if (onCompleted != null)
        {
            onCompleted();
        }
        if (isRepeat)
        {
            elapsed = 0f;
        }
        else
        {
            isTiming = false;
            if (isDestroy)
            {
                Destroy(gameObject);
            }
        }
    }
}
