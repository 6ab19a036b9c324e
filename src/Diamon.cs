/*
 * When an object tagged Sphere leaves this trigger, plays the coin sound, shows the GameManager's
 * ScoreStarPlusOne object and destroys itself.
 */
using UnityEngine;

public class Diamon : MonoBehaviour
{
    GameObject gameManager;
    void OnTriggerExit(Collider other)
    {
        if(other.tag=="Sphere")
        {
            gameManager = GameObject.Find("GameManager");
            AudioController.Instance.PlayAudio(AudioController.Instance.coinSound);
            gameManager.GetComponent<GameManager>().ScoreStarPlusOne.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    
}
