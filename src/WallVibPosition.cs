/*
 * When enabled, moves to the Wall's x, keeping its own y, with z 0.
 */
using UnityEngine;

public class WallVibPosition : MonoBehaviour
{
    public GameObject Wall;
    private void OnEnable()
    {
        transform.position = new Vector3(Wall.transform.position.x, transform.position.y, 0);

    }
}
