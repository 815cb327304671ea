/*
 * Spins a portal piece at 40 times rotateSpeed degrees per second and hands any box or player
 * entering it to the parent DoorControl for teleporting.
 */
using DG.Tweening;
using UnityEngine;

public class DoorCollider : MonoBehaviour
{
    public float rotateSpeed;
    public DoorControl doorControl;
    private void Awake()
    {
        doorControl = transform.parent.GetComponent<DoorControl>();
    }

    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, 40) * Time.deltaTime * rotateSpeed);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "box")
        {
            // Boxes return to scale one, the player to 0.8 with its own stored rotation.
            doorControl.Transmit(transform, collision.transform, Vector3.one, collision.transform.localEulerAngles.z);
        }
        if (collision.tag == "player")
        {
            doorControl.Transmit(transform, collision.transform, Vector3.one * 0.8f, PlayerController.instance.RotationZ);
        }
    }
}
