/*
 * Vibrates the handheld device each time this script is enabled.
 */
using UnityEngine;

public class Vibrate : MonoBehaviour
{
    private void OnEnable()
    {
        Handheld.Vibrate();
    }
}
