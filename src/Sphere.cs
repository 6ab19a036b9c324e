using UnityEngine;

public class Sphere : MonoBehaviour
{
    /// <summary>
    /// Added each frame to the speed of the asteroids (RandomRotator).
    /// </summary>
    public float speed;
}
