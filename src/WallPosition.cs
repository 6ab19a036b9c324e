/*
 * Places the object at a viewport corner or edge. For example, (1, 0) maps to the bottom-right.
 */
using UnityEngine;

public class WallPosition : MonoBehaviour
{
    public int Xposition;
    public int Yposition;

    void Start()
    {
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Xposition, Yposition, 0));

    }


    void Update()
    {

    }
}
