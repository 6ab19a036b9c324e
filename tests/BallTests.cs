using System;
using UnityEngine;
using Xunit;

public class BallTests : Scene
{
    [Fact]
    public void B1_SetUpSetsThresholdsDotsAndAKinematicBall()
    {
        // isStart is cleared first so the final assert proves that setting up the ball sets it.
        GameManager.isStart = false;
        // The thresholds below are expected to sit above this score of 12: the wall at 12+5=17,
        // the trap at 12+10=22, and the basket moves between 12+7=19 and 22.
        PlayerPrefs.SetInt("scoreValue", 12);
        var ball = Ball(Manager());

        Assert.Equal(17, PlayerPrefs.GetInt("scoreValuetoShowWall"));
        Assert.Equal(22, PlayerPrefs.GetInt("scoreValuetoShowTrap"));
        Assert.Equal(19, PlayerPrefs.GetInt("MinScoreToMoveBasket"));
        Assert.Equal(22, PlayerPrefs.GetInt("MaxScoreToMoveBasket"));
        Assert.Equal(10, PlayerPrefs.GetInt("nbShotToShowTrap"));
        // Dot scales are checked only at a few points: children 10 and 11 at full size and the
        // last, 29, at 0.1.
        Assert.Equal(30, ball.dotsTransform.childCount);
        Assert.Equal(1f, ball.dotsTransform.GetChild(10).localScale.x, 3);
        Assert.Equal(1f, ball.dotsTransform.GetChild(11).localScale.x, 3);
        Assert.Equal(0.1f, ball.dotsTransform.GetChild(29).localScale.x, 3);
        Assert.False(ball.dotsTransform.gameObject.activeSelf);
        Assert.True(ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(ball.GetComponent<Collider2D>().enabled);
        Assert.True(GameManager.isStart);
        Assert.Equal(RigidbodyConstraints2D.None, ball.GetComponent<Rigidbody2D>().constraints);
    }

    [Fact]
    public void B1_BallWithAPrefabIsAnimatedAndDoesNotSpin()
    {
        // With BallId 1 the ball loads the prefab registered under "Prefabs/1"; the prefab is made
        // inactive so it is not live in the scene itself.
        PlayerPrefs.SetInt("BallId", 1);
        var prefab = Make("Anim", active: false);
        Make("Body", prefab).AddComponent<Animator>();
        Resources.registered["Prefabs/1"] = prefab;
        var ball = Ball(Manager());

        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, ball.GetComponent<Rigidbody2D>().constraints);
        // The animated copy is expected under child 1, which is the "Skin" child that Ball creates
        // after "Shadow".
        Assert.Equal(ball.transform.GetChild(1), ball.AnimationBall.transform.parent);
        Throw(500, 800, 450, 700);
        Host.Frame();
        Assert.Equal("Afraid", ball.AnimationBall.transform.GetChild(0).GetComponent<Animator>().trigger);
        // FreezeRotation keeps the quaternion's z at 0 even after a throw, unlike the spin checked
        // in B3.
        Assert.Equal(0f, ball.transform.rotation.z);
    }

    [Fact]
    public void B2_AimShowsThePathAndReleaseThrows()
    {
        var ball = Ball(Manager());
        // The button is held across two frames so the drag registers as aiming before any release.
        Input.mousePosition = new Vector3(500, 800, 0);
        Input.buttonsHeld.Add(0);
        Host.Frame();
        Input.mousePosition = new Vector3(450, 700, 0);
        Host.Frame();

        // Force (500, 1000): one step's velocity (10, 20); dot 15 is 0.5 s along.
        Assert.True(ball.dotsTransform.gameObject.activeSelf);
        // Tracing dot 15 at t = 0.5 s: x = 10 * 0.5 = 5, y = 20 * 0.5 - 0.5 * 9.81 * 0.5² ≈ 8.774,
        // and z is expected at -1.
        Assert3(5f, 10f - 0.5f * 9.81f * 0.25f, -1f, ball.dotsTransform.GetChild(15).position);

        Input.buttonsHeld.Remove(0);
        Host.Frame();
        var body = ball.GetComponent<Rigidbody2D>();
        Assert.Contains("Sound: shotSound", Printed);
        Assert.False(body.isKinematic);
        Assert.True(ball.GetComponent<Collider2D>().enabled);
        Assert.Equal(10f, body.velocity.x, 3);
        Assert.Equal(20f, body.velocity.y, 3);
        Assert.False(ball.dotsTransform.gameObject.activeSelf);
        Assert.True(ball.TrailFX.GetComponent<ParticleSystem>().emissionEnabled);
        // The throw is also expected to hide basket0 and turn on the trail's emission.
        Assert.False(ball.basket0.activeSelf);
    }

    /// <summary>
    /// The force is press minus release times power 10, giving (-9000, -9000) and (9000, 9000); the
    /// expected results imply x is held within ±2000 and y within 300 to 1300, then scaled by
    /// fixedDeltaTime into a velocity.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 900, 900, -2000, 300)]
    [InlineData(900, 900, 0, 0, 2000, 1300)]
    public void B2_ForceIsClamped(float px, float py, float rx, float ry, float x, float y)
    {
        var ball = Ball(Manager());
        Throw(px, py, rx, ry);
        var v = ball.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(x * Time.fixedDeltaTime, v.x, 3);
        Assert.Equal(y * Time.fixedDeltaTime, v.y, 3);
    }

    [Fact]
    public void B3_SafetyTimerContinuesAboutThreeSecondsAfterAThrow()
    {
        var gm = Manager();
        gm.Tutorial.SetActive(true);
        var ball = Ball(gm);
        Throw(500, 800, 450, 700);
        // One more frame after the throw is needed before the tutorial is hidden and the spin is
        // applied.
        Host.Frame();
        Assert.False(gm.Tutorial.activeSelf);
        // Spins 2 degrees (clockwise) a step.
        Assert.Equal(-Math.Sin(Math.PI / 180), ball.transform.rotation.z, 3);

        // 2.9 s in the ball still counts as shot; by 3.2 s the timer has run out and the ball is
        // expected back at (2, 4, 0), one unit above the basket that Ball puts at (2, 3).
        Host.Play(2.9f);
        Assert.True(ball.isShot);
        Host.Play(0.3f);
        Assert.False(ball.isShot);
        Assert3(2, 4, 0, ball.transform.position);
    }

    [Fact]
    public void B3_FloorTriggerStopsTheSafetyTimer()
    {
        var ball = Ball(Manager());
        Throw(500, 800, 450, 700);
        Host.Play(1.5f);
        // The floor contact 1.5 s in must cancel the timer: even after 4 more seconds the ball
        // stays at the origin and maxShotToAsk stays 0.
        Trigger2D(ball, Make("Floor", tag: "Floor"));
        Host.Play(4f);
        Assert.Equal(0, PlayerPrefs.GetInt("maxShotToAsk"));
        Assert3(0, 0, 0, ball.transform.position);
    }

    [Fact]
    public void B4_MissShowsWaitButtonOrPromptWithOrWithoutCountDown()
    {
        var gm = Manager();
        var ball = Ball(gm);
        var floor = Make("Floor", tag: "Floor");
        gm.CountDown.SetActive(true);
        // With maxShotToAsk at 5 and the score at 0, a floor contact is expected to take the
        // restart path.
        PlayerPrefs.SetInt("maxShotToAsk", 5);
        Throw(500, 800, 450, 700);
        Trigger2D(ball, floor);
        Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
        Assert.True(gm.CanvasWaitRestart.activeSelf);
        Assert.False(gm.buttonWait.activeSelf);
        Assert.True(gm.CountDown.activeSelf);
        var body = ball.GetComponent<Rigidbody2D>();
        Assert.True(body.isKinematic);
        Assert.Equal(0f, body.velocity.y);

        // With NB_No at 3 the same miss is expected to hide the count-down.
        PlayerPrefs.SetInt("NB_No", 3);
        Trigger2D(ball, floor);
        Assert.False(gm.CountDown.activeSelf);

        gm.CanvasWaitRestart.SetActive(false);
        // Once the score reaches 5, a miss is expected to show only the wait button and leave the
        // restart canvas hidden.
        PlayerPrefs.SetInt("scoreValue", 5);
        Trigger2D(ball, floor);
        Assert.True(gm.buttonWait.activeSelf);
        Assert.False(gm.CanvasWaitRestart.activeSelf);
    }

    [Fact]
    public void B5_StarAddsMoneyAndLeavesACopy()
    {
        var ball = Ball(Manager());
        var star = Make("Star", tag: "Star");
        star.transform.position = new Vector3(1, 2, 0);
        Trigger2D(ball, star);

        Assert.Equal(1, PlayerPrefs.GetInt("Money"));
        Assert.Contains("Sound: coinSound", Printed);
        Assert.False(star.activeSelf);
        // The copy is expected to be placed where the star was, with its child collider disabled
        // so it cannot be collected again.
        var copy = GameObject.Find("StarFX");
        Assert3(1, 2, 0, copy.transform.position);
        Assert.False(copy.transform.GetChild(0).GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void B6_ContactsPlaySoundsAndShowTheWallEffectOnTheBallsSide()
    {
        var ball = Ball(Manager());
        Collide2D(ball, "Floor");
        Collide2D(ball, "walLeftRight");
        // Floor and walLeftRight contacts each play bounseSound, so two are counted.
        Assert.Equal(2, Printed.Split("Sound: bounseSound").Length - 1);

        // With BallId 1 both Rim and Wall play rim1, the second of the two clips Manager puts into
        // rimSound.
        PlayerPrefs.SetInt("BallId", 1);
        Collide2D(ball, "Rim");
        // The ball is left of centre (x -1), so only the left wall effect is expected to show, at
        // the ball's height 2.5.
        ball.transform.position = new Vector3(-1, 2.5f, 0);
        Collide2D(ball, "Wall");
        Assert.Equal(2, Printed.Split("Sound: rim1").Length - 1);
        Assert.True(ball.WallVibLeft.activeSelf);
        Assert.Equal(2.5f, ball.WallVibLeft.transform.position.y);
        Assert.False(ball.WallVibRight.activeSelf);

        PlayerPrefs.SetInt("BallId", 0);
        ball.transform.position = new Vector3(1, 1.5f, 0);
        // With BallId 0 a Wall contact falls back to bounseSound, and a ball at x 1 moves the
        // right effect to its height 1.5.
        Collide2D(ball, "Wall");
        Assert.Equal(3, Printed.Split("Sound: bounseSound").Length - 1);
        Assert.Equal(1.5f, ball.WallVibRight.transform.position.y);
    }

    [Fact]
    public void B7_ContinueResetAndRestartPlaceTheBallAndSetTheCounters()
    {
        var gm = Manager();
        var ball = Ball(gm);
        var body = ball.GetComponent<Rigidbody2D>();
        PlayerPrefs.SetInt("scoreValue", 8);
        PlayerPrefs.SetInt("PerfectValue", 3);
        body.velocity = new Vector2(1, 1);
        // Continue is expected to set maxShotToAsk to score + 5 = 13, put the ball at (2, 4, 0)
        // and zero its velocity.
        ball.Continue();
        Assert.Equal(13, PlayerPrefs.GetInt("maxShotToAsk"));
        Assert3(2, 4, 0, ball.transform.position);
        Assert.Equal(0f, body.velocity.x);

        // Reset places the ball on the basket itself at (2, 3, 0), sets maxShotToAsk to 5 and
        // clears PerfectValue.
        ball.Reset();
        Assert.Equal(5, PlayerPrefs.GetInt("maxShotToAsk"));
        Assert.Equal(0, PlayerPrefs.GetInt("PerfectValue"));
        Assert3(2, 3, 0, ball.transform.position);

        PlayerPrefs.SetInt("scoreValue", 8);
        // Restart clears the score and its text, sets NB_No to 1, shows the count-down and returns
        // the ball to (2, 4, 0).
        ball.Restart();
        Assert.Equal(0, PlayerPrefs.GetInt("scoreValue"));
        Assert.Equal(1, PlayerPrefs.GetInt("NB_No"));
        Assert.Equal(5, PlayerPrefs.GetInt("maxShotToAsk"));
        Assert.Equal("0", ScoreManager.Instance.scoreText.text);
        Assert.True(gm.CountDown.activeSelf);
        Assert3(2, 4, 0, ball.transform.position);
    }

    [Fact]
    public void B8_SpacePausesAndAResumes()
    {
        var ball = Ball(Manager());
        // Keys in keysDown act on the next frame; Space is expected to freeze time.
        Input.keysDown.Add(KeyCode.Space);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Input.mousePosition = new Vector3(500, 800, 0);
        Input.buttonsHeld.Add(0);
        // While paused, pressing the mouse must not start aiming.
        Host.Frame();
        Assert.False(ball.aiming);

        // The mouse button is still held here, so aiming is expected to start on the frame after A
        // restores the time scale, not on the same frame.
        Input.keysDown.Add(KeyCode.A);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Host.Frame();
        Assert.True(ball.aiming);
    }

    [Fact]
    public void B9_IsKinematicButtonMakesTheBallDynamic()
    {
        var ball = Ball(Manager());
        ball.IsKinematic();
        Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(ball.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void B10_Walls()
    {
        Manager();
        var wall = Make("Wall");
        wall.AddComponent<Rigidbody2D>().isKinematic = true;
        var script = wall.AddComponent<WallScript>();
        // A ball entering the trigger is expected to make the wall dynamic and play the bounce
        // sound.
        Trigger2D(script, Make("Ball", tag: "Ball"));
        Assert.False(wall.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Contains("Sound: bounseSound", Printed);
        Trigger2D(script, Make("Floor", tag: "Floor"));
        Host.Frame();
        Assert.True(wall == null);

        var group = Make("WallVibRight");
        var effect = Make("Effect", group);
        effect.AddComponent<WallVib>();
        // Hide is expected to deactivate the effect's parent group, not just the effect.
        effect.SendMessage("Hide");
        Assert.False(group.activeSelf);

        var follower = Make("Follower", active: false);
        follower.transform.position = new Vector3(0, 2, 5);
        follower.AddComponent<WallVibPosition>().Wall = Make("Side");
        follower.GetComponent<WallVibPosition>().Wall.transform.position = new Vector3(-3, 0, 0);
        // On activation the follower takes the wall's x and a z of 0 but keeps its own y: (0, 2,
        // 5) with a wall at x -3 gives (-3, 2, 0).
        follower.SetActive(true);
        Assert3(-3, 2, 0, follower.transform.position);

        Make("Camera", tag: "MainCamera").AddComponent<Camera>();
        var edge = Make("Edge").AddComponent<WallPosition>();
        edge.Xposition = 1;
        Host.Frame();
        // With Xposition 1 the edge is expected at x = 5 * 1080 / 1920 = 2.8125 and y -5.
        Assert3(5f * 1080 / 1920, -5, 0, edge.transform.position);
    }
}
