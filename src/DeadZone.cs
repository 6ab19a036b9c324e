/*
 * Each frame, follows target on x and z while keeping its own height.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{
    public GameObject target;
    void Update()
    {
        transform.position = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
    }
}
