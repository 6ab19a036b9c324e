/*
 * When a Sphere-tagged object enters this trigger, pushes it along this object's forward axis,
 * plays the explosion sound and spawns an effect here.
 */
using UnityEngine;

public class Dinamit : MonoBehaviour
{
    public GameObject Explision;
    Vector3 throwSpeed;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Sphere")
        {
            other.GetComponent<Rigidbody>().AddForce(transform.forward, ForceMode.Impulse);
            AudioController.Instance.PlayAudio(AudioController.Instance.Explosion);
            GameObject fxEffect = Instantiate(Explision);
            fxEffect.transform.position = transform.position;
            // The effect clone is removed five seconds later.
            Destroy(fxEffect, 5f);
        }
    }
}
