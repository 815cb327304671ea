/*
 * Handles the player touching a scissor, choosing what to release by this object's name. "Scissor"
 * makes the object tagged RemovedSting fall under gravity and cuts two ropes. A coroutine later
 * checks how the sting moved and then freezes it. "GreenScissor" and "RedScissor" each release a
 * named box and cut its single rope. In every case the scissor shrinks away and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ScissorsControl : MonoBehaviour
{
    /// <summary>
    /// These fields are looked up again on each player contact, so they only hold whatever the last
    /// matching branch found.
    /// </summary>
    private GameObject sting;
    private GameObject rope;
    private GameObject greenbox;
    private GameObject redbox; 
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// originalPos is the sting's local position at cut time, copied because Vector3 is a struct.
    /// Example: moving from (0,2) to (4,2) gives distance 4 &gt; 3 with the same y, so every sting
    /// is retagged "floor" and moved to layer 11. Falling to (0,-5) gives distance 7 but a
    /// different y, so nothing is retagged.
    /// </summary>
    IEnumerator SetBodyType(float time, GameObject sting, Vector3 originalPos)
    {
        yield return new WaitForSeconds(time);
        if (Vector3.Distance(sting.transform.localPosition, originalPos) > 3f)
        {
            if (sting.transform.localPosition.y == originalPos.y)
            {
                print(11111111);
                for (int i = 0; i < LevelManager.instance.stingsList.Count; i++)
                {
                    LevelManager.instance.stingsList[i].transform.tag = "floor";
                    LevelManager.instance.stingsList[i].gameObject.layer = 11;
                }
            }
        }
        print("Vector3.Distance(sting.transform.localPosition, originalPos): " + Vector3.Distance(sting.transform.localPosition, originalPos));
        // This runs whatever the checks decided, fixing the sting wherever it ended up after the
        // wait.
        sting.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "player" && transform.name == "Scissor")
        {
            rope = GameObject.Find("Ropes");
            sting = GameObject.FindGameObjectWithTag("RemovedSting");
            sting.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            sting.GetComponent<Rigidbody2D>().gravityScale = 5.0f;
            // Scaling child 1 of each of the first two rope children to zero width animates the
            // cut, so the rope hierarchy must keep that order.
            rope.transform.GetChild(0).GetChild(1).DOScaleX(0, 0.65f);
            rope.transform.GetChild(1).GetChild(1).DOScaleX(0, 0.65f);
            transform.DOScale(0f, 0.3f);
            // The 0.5 s wait lets the sting move before the check. The 0.7 s destroy delay
            // outlasts it, because a coroutine stops when its GameObject is destroyed.
            StartCoroutine(SetBodyType(0.5f, sting, sting.transform.localPosition));
            Destroy(gameObject, 0.7f);
        }
        else if (collision.tag == "player" && transform.name == "GreenScissor")
        {
            rope = GameObject.Find("GreenBoxRopes");
            greenbox = GameObject.Find("GreenBox");
            // Shaking is switched off and the scale reset to one before the box falls freely.
            greenbox.GetComponent<BoxController>().needToShake = false;
            greenbox.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            greenbox.transform.localScale = Vector3.one;
            rope.transform.GetChild(0).GetChild(1).DOScaleX(0, 0.65f);
            transform.DOScale(0f, 0.3f);
            Destroy(gameObject, 0.7f);
        }
        else if (collision.tag == "player" && transform.name == "RedScissor")
        {
            rope = GameObject.Find("RedBoxRopes");
            redbox = GameObject.Find("RedBox");
            redbox.GetComponent<BoxController>().needToShake = false;
            redbox.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            rope.transform.GetChild(0).GetChild(1).DOScaleX(0, 0.65f);
            redbox.transform.localScale = Vector3.one;
            transform.DOScale(0f, 0.3f);
            Destroy(gameObject, 0.7f);
        }
    }
}
