/*
 * Forwards a UI button click to the game manager's Install method.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInstall : MonoBehaviour
{
    //GameManager
    public GameManager gameManager;


    public void Click()
    {
        gameManager.Install();
    }
}
