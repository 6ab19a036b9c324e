/*
 * Hide deactivates the parent object, which hides this object along with it.
 */
using UnityEngine;

public class WallVib : MonoBehaviour
{
    public void Hide()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
