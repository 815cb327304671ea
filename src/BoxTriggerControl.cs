/*
 * Counts boxes delivered to their matching zones: RedBox entering RedBoxTrigger, or GreenBox
 * entering GreenBoxTrigger. Each entry raises the player's curBoxAreaCount and makes the box's
 * body static so it stays put. Once the count reaches LevelManager's boxAreaCount, every key in
 * keylist is shown and scaled to 0.75 over one second.
 */
using DG.Tweening;
using UnityEngine;

public class BoxTriggerControl : MonoBehaviour
{
    public GameObject key;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "RedBox" && transform.name == "RedBoxTrigger")
        {
            PlayerController.instance.curBoxAreaCount++;
            print("curBoxAreaCount : " + PlayerController.instance.curBoxAreaCount);
            collision.transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            // The check is >=, so any entry after the target is reached runs the key tweens again.
            if (PlayerController.instance.curBoxAreaCount >= LevelManager.instance.boxAreaCount)
            {
                for (int i = 0; i < LevelManager.instance.keylist.Count; i++)
                {
                    LevelManager.instance.keylist[i].gameObject.SetActive(true);
                    LevelManager.instance.keylist[i].DOScale(0.75f, 1);
                }
            }
        }
        else if(collision.name == "GreenBox" && transform.name == "GreenBoxTrigger")
        {
            PlayerController.instance.curBoxAreaCount++;
            print("curBoxAreaCount : " + PlayerController.instance.curBoxAreaCount);
            collision.transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            if (PlayerController.instance.curBoxAreaCount >= LevelManager.instance.boxAreaCount)
            {
                for (int i = 0; i < LevelManager.instance.keylist.Count; i++)
                {
                    LevelManager.instance.keylist[i].gameObject.SetActive(true);
                    LevelManager.instance.keylist[i].DOScale(0.75f, 1);
                }
            }
        }
    }
}
