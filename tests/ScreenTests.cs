using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Scene
{
    static T Script<T>(GameManager gm) where T : MonoBehaviour, new()
    {
        // Built inactive so gameManager is in place before the script's start-up code runs.
        var go = Make(typeof(T).Name, active: false);
        var script = go.AddComponent<T>();
        // The null-conditional skips scripts that have no public gameManager field.
        typeof(T).GetField("gameManager")?.SetValue(script, gm);
        go.SetActive(true);
        return script;
    }

    [Fact]
    public void U1_AdsManagerShowsTheInterstitialAfterTwoSeconds()
    {
        var gm = Manager();
        gm.UICanvas.SetActive(true);
        PlayerPrefs.SetInt("NB_GameOver", 4);
        var go = Make("Ads", active: false);
        go.AddComponent<InterstitialAdFB>();
        go.AddComponent<AdsManager>().gameManager = gm;
        // Activation alone is expected to show the ads canvas and waiting panel, hide the main UI
        // and reset NB_GameOver.
        go.SetActive(true);
        Assert.True(gm.UICanvasAds2.activeSelf);
        Assert.False(gm.UICanvas.activeSelf);
        Assert.True(gm.PanelWaitForAdsUnity.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("NB_GameOver"));

        // The interstitial is not shown at 1.9 s and is shown by 2.1 s, after which the panels go
        // back as they were.
        Host.Play(1.9f);
        Assert.DoesNotContain("Interstitial", Printed);
        Host.Play(0.2f);
        Assert.Contains("Interstitial ad shown", Printed);
        Assert.False(gm.PanelWaitForAdsUnity.activeSelf);
        Assert.False(gm.UICanvasAds2.activeSelf);
        Assert.True(gm.UICanvas.activeSelf);
    }

    [Fact]
    public void U2_ShowNowShowsAnAdAndZeroesNbNo()
    {
        PlayerPrefs.SetInt("NB_No", 3);
        Script<AdsManager>(Manager()).ShowNow();
        Assert.Contains("Ad shown", Printed);
        Assert.Equal(0, PlayerPrefs.GetInt("NB_No"));
    }

    [Fact]
    public void U3_FinishedRewardedVideoOpensTheMoneyPanel()
    {
        var gm = Manager();
        // A finished video, the default result here, opens the add-money panel.
        Script<AdsManager>(gm).ShowRewardedVideo();
        Assert.Contains("Ad shown: rewardedVideo", Printed);
        Assert.True(gm.addMoneyPanel.activeSelf);
    }

    [Fact]
    public void U4_FinishedVideoToContinueShowsTheContinueButton()
    {
        var gm = Manager();
        gm.CanvasWaitRestart.SetActive(true);
        // A finished video sets ShowVideoToConinue to 1, hides the restart canvas and offers the
        // continue button.
        Script<RewardeToContinue>(gm).ShowRewardedVideoUnity();
        Assert.Equal(1, PlayerPrefs.GetInt("ShowVideoToConinue"));
        Assert.False(gm.CanvasWaitRestart.activeSelf);
        Assert.True(gm.ButtonContinue.activeSelf);
    }

    [Theory]
    [InlineData(ShowResult.Skipped, "Warning: Video was skipped")]
    [InlineData(ShowResult.Failed, "Error: Video failed")]
    public void U3_U4_SkippedOrFailedVideosGiveNoReward(ShowResult result, string log)
    {
        var gm = Manager();
        gm.CanvasWaitRestart.SetActive(true);
        // The same result applies to both scripts, so neither gives its reward and the panels stay
        // as set.
        Advertisement.result = result;
        Script<AdsManager>(gm).ShowRewardedVideo();
        Script<RewardeToContinue>(gm).ShowRewardedVideoUnity();
        Assert.Contains(log, Printed);
        Assert.False(gm.addMoneyPanel.activeSelf);
        Assert.True(gm.CanvasWaitRestart.activeSelf);
        Assert.False(gm.ButtonContinue.activeSelf);
    }

    [Fact]
    public void U5_VideoAddMoneyHidesTheNoMoneyPanel()
    {
        var gm = Manager();
        gm.noMoneyPanel.SetActive(true);
        Script<VideoAddMoney>(gm);
        // The panel is still shown at 0.28 s and hidden by 0.32 s.
        Host.Play(0.28f);
        Assert.True(gm.noMoneyPanel.activeSelf);
        Host.Play(0.04f);
        Assert.False(gm.noMoneyPanel.activeSelf);
    }

    [Fact]
    public void U6_InstallOpensTheStorePageFromTheButtonAndTheBanner()
    {
        var gm = Manager();
        gm.UICanvas.SetActive(true);
        // The button click is the first of the two expected store URL opens and also hides the
        // main UI.
        Script<ButtonInstall>(gm).Click();
        var canvas = Make("Canvas").AddComponent<Canvas>();
        canvas.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        var banner = Make("Banner", active: false);
        banner.AddComponent<RectTransform>();
        var raw = banner.AddComponent<RawImageScript>();
        raw.canvas = canvas;
        raw.gameManager = gm;
        banner.SetActive(true);
        // The frame lets the banner size itself to the canvas height of 1280 before the click
        // makes the second URL open.
        Host.Frame();
        raw.OnPointerClick(new PointerEventData());

        Assert.Equal(2, Printed.Split("Open URL: market://details?id=" + BundleVersion.bundleIdentifier).Length - 1);
        Assert.False(gm.UICanvas.activeSelf);
        Assert.Equal(1280, banner.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void U7_CloseShareHidesTheSettingPanel()
    {
        var gm = Manager();
        gm.settingPanel.SetActive(true);
        Script<CloseShare>(gm).CloseMe();
        Assert.False(gm.settingPanel.activeSelf);
    }

    [Fact]
    public void U8_ScoreStarPlusOneAddsMoneyAndHides()
    {
        var gm = Manager();
        gm.ScoreStarPlusOne.SetActive(true);
        // Disactivate is expected to add 1 money and hide the panel.
        Script<ScoreStarPlusOne>(gm).gameObject.SendMessage("Disactivate");
        Assert.Equal(1, PlayerPrefs.GetInt("Money"));
        Assert.False(gm.ScoreStarPlusOne.activeSelf);
    }

    [Fact]
    public void U9_WaitToVideoRaisesTheCanvasUntilMaxTestCalls()
    {
        var canvas = Make("UICanvas").AddComponent<Canvas>();
        var panel = Make("Panel", tag: "PanelWaitToVid");
        var wait = Make("Wait", active: false);
        wait.AddComponent<WaitToVideo>().MaxTest = 2;
        // Activating the script raises the canvas sortingOrder to 1.
        wait.SetActive(true);
        Assert.Equal(1, canvas.sortingOrder);
        // The first call is below MaxTest 2 and shows the panel; the second reaches it, lowering
        // the order to 0 and hiding the panel.
        wait.SendMessage("UpdateInt");
        Assert.True(panel.activeSelf);
        wait.SendMessage("UpdateInt");
        Assert.Equal(0, canvas.sortingOrder);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void U10_AddImgToSpriteGivesEachSpriteAnImage()
    {
        var root = Make("Root");
        var sprite = new Sprite();
        var group = Make("Group", root);
        // The child is inactive to check that inactive children are still given an Image.
        var child = Make("Child", root, active: false);
        child.AddComponent<SpriteRenderer>().sprite = sprite;
        var done = Make("Done", root);
        var image = done.AddComponent<Image>();
        root.AddComponent<Add_ImgToSprite>();
        Host.Frame();

        // The new Image takes the same sprite and the SpriteRenderer is turned off.
        Assert.Same(sprite, child.GetComponent<Image>().sprite);
        Assert.False(child.GetComponent<SpriteRenderer>().enabled);
        // An object that already has an Image keeps that same component, and objects without a
        // SpriteRenderer, including the root, get none.
        Assert.Same(image, done.GetComponent<Image>());
        Assert.Null(root.GetComponent<Image>());
        Assert.Null(group.GetComponent<Image>());
    }

    [Fact]
    public void U11_BakeDestroysItsObject()
    {
        var go = Make("Bake");
        go.AddComponent<Bake>();
        go.SendMessage("Destroy");
        // The Destroy message removes the object once the frame ends.
        Host.Frame();
        Assert.True(go == null);
    }
}
