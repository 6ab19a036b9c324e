/*
 * Moves the object to a random x between -10 and 10 at start, and destroys it five seconds after a
 * Sphere-tagged collider leaves its trigger.
 */
using UnityEngine;

public class NextPlanTarget : MonoBehaviour
{


    public float minX;
    public float maxX;
    float x;
    // Use this for initialization
    void Start()
    {
        minX = 10f;
        maxX = minX;
        PositionPlan();

    }

    void PositionPlan()
    {
        float a = Random.Range(-minX, maxX);
        // Keeps x within ten units of the current position, then within -10 to 10.
        x = Mathf.Clamp(a, transform.position.x - minX, transform.position.x + maxX);
        x = Mathf.Clamp(x, -minX, maxX);

        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Sphere")
        {
            Destroy(gameObject, 5);
        }
    }
}
