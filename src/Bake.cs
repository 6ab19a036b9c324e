using UnityEngine;

public class Bake : MonoBehaviour {

    /// <summary>
    /// Permet de destroy le gameObject
    /// </summary>
    public void Destroy () {
        // Passes gameObject, so the whole object is destroyed, not only this component.
        Destroy(gameObject);
    }

}
