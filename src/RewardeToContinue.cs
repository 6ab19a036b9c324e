/*
 * Shows a Unity rewarded video ad. Only a finished video lets the player continue: it resets the
 * manager's video state and shows the continue button.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardeToContinue : MonoBehaviour
{

    bool VideoFinished = false;
    public GameManager gameManager;
    public void ShowRewardedVideoUnity()
    {

        // The flag is saved before the ad shows, so it is set whatever the result.
        PlayerPrefs.SetInt("ShowVideoToConinue", 1);

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    gameManager.VideoToConinue(false);
                    gameManager.ButtonContinue.SetActive(true);
                }
                break;

            // Skipped and failed results grant nothing.
            case ShowResult.Skipped:
                {
                    /// you will get nothing if the video are shkiped 
                }
                break;

            case ShowResult.Failed:
                {
                }
                break;
        }
    }
}
