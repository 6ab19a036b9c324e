/*
 * Holds a ball reference; its OnEnable has no body yet.
 */
using UnityEngine;

public class WallVibParent : MonoBehaviour
{
    public GameObject ball;
    private void OnEnable()
    {

    }
}
