/*
 * When a Ball tag enters, the wall stops being kinematic so physics moves it, and a bounce plays.
 * When it reaches the Floor, it is destroyed.
 */
using UnityEngine;

public class WallScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
           AudioController.Instance.PlayAudio(AudioController.Instance.bounseSound);
        }
        if (collision.gameObject.tag == "Floor")
        {
            Destroy(gameObject);
        }
    }
}
