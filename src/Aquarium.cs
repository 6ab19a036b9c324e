/*
 * Keeps this object at a fixed vertical offset from the camera. When a Floor-tagged collider
 * leaves its trigger, it snaps back to its start x and z at the offset measured on Start.
 */
using UnityEngine;

public class Aquarium : MonoBehaviour
{
    Vector3 position;

    public GameObject MyCamera;

    bool enter;

    float distance;


    private void Start()
    {
        position = this.transform.position;
        // Example: an object at y 10 with the camera at y 4 gives 6; if the camera later sits at
        // 20, the reset puts the object at 26.
        distance = this.transform.position.y - MyCamera.transform.position.y;
    } 

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Floor")
        {
            this.transform.position = new Vector3(position.x, distance + MyCamera.transform.position.y, position.z);
        }
    }
}
