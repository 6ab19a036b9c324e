/*
 * Swaps the main UI canvas for an ad canvas when enabled, resets the saved game-over count and
 * shows a waiting panel. After a two-second coroutine it asks the InterstitialAdFB component on
 * this object to show an interstitial, then restores the canvases. Rewarded videos play through
 * the Unity Ads "rewardedVideo" placement, and HandleShowResult opens the add-money panel only
 * when one finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;


public class AdsManager : MonoBehaviour
{
    public GameManager gameManager;

    void OnEnable()
    {
        gameManager.UICanvasAds2.SetActive(true);
        gameManager.UICanvas.SetActive(false);
        PlayerPrefs.SetInt("NB_GameOver", 0);
        Show();
    }
    public void Show()
    {
        gameManager.PanelWaitForAdsUnity.SetActive(true);

        StartCoroutine(Wait());

    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        // Needs InterstitialAdFB on the same GameObject; the canvases below are restored straight
        // after this call, whatever the ad does.
        GetComponent<InterstitialAdFB>().ShowInterstitial();
        gameManager.PanelWaitForAdsUnity.SetActive(false);
        gameManager.UICanvasAds2.SetActive(false);
        gameManager.UICanvas.SetActive(true);
    }

    public void ShowNow()
    {
        Advertisement.Show();
        PlayerPrefs.SetInt("NB_No", 0);
    }


    //Rewarded Video
    public void ShowRewardedVideo()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed just log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            gameManager.addMoneyPanel.SetActive(true);

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
