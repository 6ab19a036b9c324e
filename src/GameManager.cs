using UnityEngine;

/// <summary>
/// Holds the scene's panels for the other scripts, the shots granted before the next prompt, and
/// opens the game's store page.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject UICanvas;

    public GameObject UICanvasAds2;

    public GameObject PanelWaitForAdsUnity;

    public GameObject addMoneyPanel;

    public GameObject noMoneyPanel;

    public GameObject settingPanel;

    public GameObject ScoreStarPlusOne;

    public GameObject DirectionalLight;

    public GameObject Tutorial;

    public GameObject buttonWait;

    public GameObject CountDown;

    public GameObject CanvasWaitRestart;

    public GameObject ButtonContinue;

    public int maxShotToAsk = 5;

    public static bool isStart;

    public void Install()
    {
        Application.OpenURL("market://details?id=" + BundleVersion.bundleIdentifier);
    }

    /// <summary>
    /// Shows or hides the miss prompt that the rewarded video to continue answers.
    /// </summary>
    public void VideoToConinue(bool show)
    {
        CanvasWaitRestart.SetActive(show);
    }
}
