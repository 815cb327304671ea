/*
 * Teleports objects between the first two child doors. Transmit shrinks the object to zero while
 * spinning it to 270 degrees over 0.25 s. ShowPlayer then places it beside the other door,
 * launches it outward and tweens its scale and rotation back.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorControl : MonoBehaviour
{
    public List<Transform> doors;

    private void Awake()
    {
        // Children are appended in hierarchy order, so doors[0] and doors[1] are the first two
        // children.
        for (int i = 0; i < transform.childCount; i++)
        {
            doors.Add(transform.GetChild(i));
        }
    }

    private IEnumerator ShowPlayer(float time, Transform obj, Transform door, Vector3 dis, Vector3 originalscale, float rotationZ)
    {
        yield return new WaitForSeconds(time);
        if (obj.tag == "player")
        {
            // Lands the object 0.75 units beside the target door, moving 10 units per second away
            // from it. Door and object local positions are mixed here, so both need the same
            // parent space.
            obj.localPosition = door.localPosition + dis * 0.75f;
            obj.GetComponent<Rigidbody2D>().velocity = dis * 10;
            obj.DOScale(originalscale, 0.25f);
            obj.DORotate(new Vector3(0, 0, rotationZ), 0.25f);
        }
        else
        {
            obj.localPosition = door.localPosition + dis * 0.75f;
            obj.GetComponent<Rigidbody2D>().velocity = dis * 10;
            obj.DOScale(originalscale, 0.25f);
            obj.DORotate(new Vector3(0, 0, 0), 0.25f);
        }
    }

    public void Transmit(Transform trs, Transform obj, Vector3 originalscale, float rotationZ)
    {
        // Doors are told apart by local position. Entering anything but doors[0] sends the object
        // out left of doors[0]; entering doors[0] sends it out right of doors[1].
        if (trs.localPosition != doors[0].localPosition)
        {
            obj.DOScale(0, 0.25f);
            obj.DORotate(new Vector3(0, 0, 270), 0.25f);
            StartCoroutine(ShowPlayer(0.25f, obj, doors[0], Vector3.left, originalscale, rotationZ));
        }
        else if (doors[1].localPosition != trs.localPosition)
        {
            obj.DOScale(0, 0.25f);
            obj.DORotate(new Vector3(0, 0, 270), 0.25f);
            StartCoroutine(ShowPlayer(0.25f, obj, doors[1], Vector3.right, originalscale, rotationZ));
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
