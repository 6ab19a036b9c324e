/*
 * Slides the object left and right between x = -4 and 4 at speed units per second, turning around
 * at each edge.
 */
using UnityEngine;

public class NextPlanMove : MonoBehaviour
{


    private float _x;

    public float maxXMove;
    public float minXMove;
    public float speed = 2f;


    // Use this for initialization
    void Start()
    {

        maxXMove = 4f;
        minXMove = -4f;

    }

    // Update is called once per frame
    void Update()
    {
        MoveH();
    }
    private void MoveH()
    {
        _x = transform.position.x + speed * Time.deltaTime;


        // The clamp below sets x exactly to a bound, so exact equality detects the edge and flips
        // the direction.
        if (transform.position.x == maxXMove || transform.position.x == minXMove)
        {
            speed = -speed;
            _x = transform.position.x + speed * Time.deltaTime;
        }
        transform.position = new Vector3(Mathf.Clamp(_x, minXMove, maxXMove), transform.position.y, transform.position.z);
    }
}
