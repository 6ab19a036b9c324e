/*
 * Swaps SpriteRenderers for UI Images. Start calls Run, which collects every descendant of this
 * object, inactive ones included. Each descendant that has a SpriteRenderer but no Image gets an
 * Image with the same sprite, and its renderer is disabled. Run rebuilds the list on each call,
 * and children converted earlier are skipped because they now carry an Image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Add_ImgToSprite : MonoBehaviour
{

    //For
    private int i;
    private int boucle;

    private GameObject CurrentGameObject;

    private List<GameObject> childrenList;

    private void Start()
    {
            Run();
    }

    private void Run()
    {
        CurrentGameObject = this.gameObject;
        childrenList = new List<GameObject>();
        GetAllchildren(CurrentGameObject.GetComponentsInChildren<Transform>(true));
    }

    private int GetAllchildren(Transform[] children)
    {
        for (i = 0; i < children.Length; i++)
        {
            Transform child = children[i];
            // The array also holds this object's own transform, which is left out so only
            // descendants are converted.
            if (child != this.transform)
            {
                childrenList.Add(child.gameObject);
            }
        }

        for (i = 0; i < childrenList.Count; i++)
        {
            // Children that already have an Image, or carry no SpriteRenderer, are left alone.
            if (childrenList[i].GetComponent<Image>() == null && childrenList[i].GetComponent<SpriteRenderer>() != null)
            {
                childrenList[i].AddComponent<Image>();
                childrenList[i].GetComponent<Image>().sprite = childrenList[i].GetComponent<SpriteRenderer>().sprite;
                childrenList[i].GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        // After the loop, i equals childrenList.Count, so this is the number of descendants
        // examined.
        return i;
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        Run();
    }

}
