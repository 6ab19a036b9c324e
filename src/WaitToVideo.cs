using UnityEngine;

public class WaitToVideo : MonoBehaviour
{
    public int MaxTest;
    int i;
    private void OnEnable()
    {
        // Raises the UI canvas above others while this wait panel is active, and counts anew.
        i = 0;
        GameObject.Find("UICanvas").GetComponent<Canvas>().sortingOrder = 1;
    }
    /// <summary>
    /// After MaxTest calls, restores canvas order 0 and hides the tagged panel.
    /// </summary>
    void UpdateInt()
    {
        i++;
        if (i >= MaxTest)
        {
            GameObject.Find("UICanvas").GetComponent<Canvas>().sortingOrder = 0;
            GameObject.FindGameObjectWithTag("PanelWaitToVid").SetActive(false);
        }
    }
    private void Update()
    {

    }
}
