/*
 * Each time this object is enabled, it waits 0.3 seconds and then hides the GameManager's no-money
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VideoAddMoney : MonoBehaviour
{
    public GameManager gameManager;
    private void OnEnable()
    {
        StartCoroutine(SetFalse());
    }
    IEnumerator SetFalse()
    {
        yield return new WaitForSeconds(0.3f);
        gameManager.noMoneyPanel.SetActive(false);
    }
}
