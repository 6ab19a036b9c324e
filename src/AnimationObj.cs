/*
 * Holds ball and image references, and can load a prefab from Resources by the stored BallId and
 * attach an instance of it as a child of this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationObj : MonoBehaviour
{
    //Balles
    public GameObject[] Balls;

    //Image Item
    public Image ItemImage;


    private void Start()
    {
        foreach (var item in Balls)
        {
        }
    }

    void LoadObj()
    { 
        GameObject myPrefab = Resources.Load<GameObject>("/" + PlayerPrefs.GetInt("BallId"));
        if (myPrefab != null) {
    var obj = Instantiate(myPrefab);//make instance
    obj.transform.parent = gameObject.transform;//associate parent
        }
    }
}
