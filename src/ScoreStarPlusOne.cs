/*
 * Adds one unit of money and hides the manager's ScoreStarPlusOne object.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreStarPlusOne : MonoBehaviour
{
    public GameManager gameManager;
    public void Disactivate()
    {
        MoneyManager.Instance.AddMoney(1);
        gameManager.ScoreStarPlusOne.SetActive(false);
    }



}
