/*
 * Hides the settings panel held by the assigned GameManager when CloseMe is called.
 */
using UnityEngine;

public class CloseShare : MonoBehaviour
{
    public GameManager gameManager;
    public void CloseMe()
    {
        gameManager.settingPanel.SetActive(false);
    }

}
