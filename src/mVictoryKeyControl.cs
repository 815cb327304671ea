/*
 * Pulses its second child between two sizes and, on player contact, either collects this key or
 * reveals the victory key. In both cases it then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class mVictoryKeyControl : MonoBehaviour
{
    private static TweenCallback tu;
    public Transform passOutside;
    public GameObject victorykey;
    public float rotateSpeed = 10; 
    public void Awake()
    {
       passOutside =  transform.GetChild(1);

    }
    void Start()
    {

    }
    /// <summary>
    /// A new tween starts only when the scale sits exactly at 2.5 or 2.0. While a tween runs,
    /// neither branch matches, so the pulse alternates without stacking tweens.
    /// </summary>
    void Update()
    {
        if (passOutside.localScale.x == 2.5f)
        {
            passOutside.DOScale(2.0f, 0.8f);

        }
        else if (passOutside.localScale.x == 2.0f)
        {
            passOutside.DOScale(2.5f, 0.8f);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            // Below the required count this is an ordinary pickup. Otherwise the victory key is
            // shown, made collectable and grown to full size over one second, with its sound
            // played when that tween starts.
            if (PlayerController.instance.curVickeyCount < PlayerController.instance._mVickeyCount)
            {
                SoundManager.instance.CollectKeySource.Play();
                Destroy(this.gameObject);

            }
            else
            {
                victorykey.SetActive(true);
                victorykey.transform.GetComponent<CircleCollider2D>().enabled = true;
                victorykey.transform.DOScale(new Vector3(1f, 1f, 1f), 1.0f).OnStart(() =>
                {
                    SoundManager.instance.ShowKeySource.Play();
                });
                Destroy(this.gameObject);
            }
        }
    }
}
