/*
 * Tests for the 3D objects: spawners that place copies along z, sliding and rising plans, a star
 * threshold stored in PlayerPrefs, and the dynamite, diamond, asteroid, aquarium and dead-zone
 * behaviours. Plan and Sphere build the objects these tests share; Xs and Zs read positions back
 * for the asserts. Time is moved with Host.Frame and Host.Play, so delays such as the 5 s removal
 * are checked by asserting just before and just after.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlanTests : Scene
{
    /// <summary>
    /// Nine distinct reds (0.0 to 0.8), so the colour test can check that the picked colour came
    /// from this array.
    /// </summary>
    static readonly Color[] colors = Enumerable.Range(0, 9).Select(i => new Color(i / 10f, 0, 0)).ToArray();

    /// <summary>
    /// The plan is built inactive and only activated after Mycolor is set, so its start-up code
    /// sees the colours and all components; the Vibrate is disabled so the test can see it turn on.
    /// </summary>
    static NextPlan Plan(GameObject parent = null, bool active = true)
    {
        var go = Make("Plan", parent, active: false);
        Make("Star", go);
        go.AddComponent<Renderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Vibrate>().enabled = false;
        var plan = go.AddComponent<NextPlan>();
        plan.Mycolor = colors;
        go.SetActive(active);
        return plan;
    }

    static GameObject Sphere()
    {
        var sphere = Make("Sphere", tag: "Sphere");
        sphere.AddComponent<Collider>();
        sphere.AddComponent<Rigidbody>();
        return sphere;
    }

    /// <summary>x over 400 frames, enough to cross an 8 wide slide both ways.</summary>
    static float[] Xs(Component slider) => Enumerable.Range(0, 400).Select(_ => { Host.Frame(); return slider.transform.position.x; }).ToArray();

    /// <summary>
    /// Reads z of each direct child only, in child order.
    /// </summary>
    static float[] Zs(Component spawner) => spawner.transform.Cast<Transform>().Select(t => t.position.z).ToArray();

    [Fact]
    public void P1_SpawnersMakeCopiesZApart()
    {
        var prefabs = Make("Prefabs", active: false);
        var block = Make("Block", prefabs);
        var plans = Make("Plans").AddComponent<CreatePlans>();
        plans.NextPlanGo = block;
        plans.maxI = 3;
        var rocks = Make("Rocks").AddComponent<CreateAsteroid>();
        rocks.Asteroid = block;
        rocks.maxI = 3;
        var all = Make("AllPlans").AddComponent<CreateAllPlans>();
        all.NextPlanGo = Plan(prefabs).gameObject;
        all.maxI = 2;
        Host.Frame();
        // maxI copies spaced 20 apart in z starting at 0.
        Assert.Equal(new[] { 0f, 20f, 40f }, Zs(plans));
        Assert.Equal(new[] { 0f, 20f, 40f }, Zs(rocks));
        Assert.Equal(new[] { 0f, 20f }, Zs(all));

        // A plan created right away is expected not to move yet.
        all.CreatePlan(true);
        Assert.False(all.NextPlanGo.GetComponent<NextPlan>().Move);
        // After 60 s of play the next plan created is expected to move at speed 4 and start at (0,
        // -30, 60); NextPlanGo is expected to point at the new copy.
        Host.Play(60f);
        all.CreatePlan(true);
        var late = all.NextPlanGo.GetComponent<NextPlan>();
        Assert3(0, -30, 60, late.transform.position);
        Assert.True(late.Move);
        Assert.Equal(4f, late.speed);

        all.DeletAllChild();
        // Deleted children are only gone after the frame ends.
        Host.Frame();
        Assert.Equal(0, all.transform.childCount);
    }

    [Fact]
    public void P2_NextPlanRisesSlidesAndGoesOnceTheSphereLeaves()
    {
        var plan = Plan(active: false);
        plan.transform.position = new Vector3(3, -10, 0);
        plan.gameObject.SetActive(true);
        Host.Frame();
        Assert.InRange(plan.transform.position.x, -10f, 10f);
        Assert.Contains(plan.GetComponent<Renderer>().material.color, colors);
        Host.Play(1f);
        // After 1 s the plan is expected to have risen 5 * 1.02 = 5.1 from -10, to -4.9, and after
        // 2 s to stop at 0 rather than pass it.
        Assert.Equal(-10f + 5 * 1.02f, plan.transform.position.y, 2);
        Host.Play(1f);
        Assert.Equal(0f, plan.transform.position.y);

        plan.Move = true;
        var xs = Xs(plan);
        // Over 400 frames the slide is expected to reach exactly -4 and 4, so it turns at those
        // edges.
        Assert.Equal(-4f, xs.Min());
        Assert.Equal(4f, xs.Max());

        plan.gameObject.SendMessage("OnTriggerExit", Sphere().GetComponent<Collider>());
        Assert.Equal("Yellow", plan.GetComponent<Animator>().trigger);
        // The vibration starts between 0 and 0.12 s after the sphere leaves.
        Host.Play(0.12f);
        Assert.True(plan.GetComponent<Vibrate>().enabled);
        Assert.Contains("Vibrate", Printed);
        // 4.92 s after the exit the plan still exists; by 5.12 s it has been destroyed.
        Host.Play(4.8f);
        Assert.True(plan != null);
        Host.Play(0.2f);
        Assert.True(plan == null);
    }

    [Fact]
    public void P2_StarShowsOnlyAboveTheThresholdWhichThenMovesOn()
    {
        PlayerPrefs.SetInt("scoreValue", 12);
        PlayerPrefs.SetInt("maxBounceToShowStar", 10);
        PlayerPrefs.SetInt("AddToShowStar", 5);
        var first = Plan();
        Host.Frame();
        // Score 12 exceeds the threshold 10, so the star shows and the threshold moves on to 12 +
        // 5 = 17.
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(17, PlayerPrefs.GetInt("maxBounceToShowStar"));

        var second = Plan();
        Host.Frame();
        // 12 is now below 17, so the next plan hides its star and leaves the threshold alone.
        Assert.False(second.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(17, PlayerPrefs.GetInt("maxBounceToShowStar"));
    }

    [Fact]
    public void P3_NextPlanMoveSlidesAndNextPlanTargetGoes()
    {
        var mover = Make("Mover").AddComponent<NextPlanMove>();
        var xs = Xs(mover);
        Assert.Equal(-4f, xs.Min());
        Assert.Equal(4f, xs.Max());

        var target = Make("Target").AddComponent<NextPlanTarget>();
        Host.Frame();
        Assert.InRange(target.transform.position.x, -10f, 10f);
        target.gameObject.SendMessage("OnTriggerExit", Sphere().GetComponent<Collider>());
        // As with NextPlan, the target is expected to survive 4.9 s after the sphere leaves and be
        // gone by 5.1 s.
        Host.Play(4.9f);
        Assert.True(target != null);
        Host.Play(0.2f);
        Assert.True(target == null);
    }

    [Fact]
    public void P4_DynamitePushesTheSphereAndExplodes()
    {
        Manager();
        var dynamite = Make("Dynamite").AddComponent<Dinamit>();
        dynamite.Explision = Make("Explosion", Make("Prefabs", active: false));
        dynamite.transform.position = new Vector3(1, 2, 3);
        // Turning 90 degrees about y points the dynamite's forward axis (0, 0, 1) along +x, which
        // is the velocity (1, 0, 0) expected on the sphere.
        dynamite.transform.Rotate(0, 90, 0);
        var sphere = Sphere();
        dynamite.gameObject.SendMessage("OnTriggerEnter", sphere.GetComponent<Collider>());

        Assert3(1, 0, 0, sphere.GetComponent<Rigidbody>().velocity);
        Assert.Contains("Sound: Explosion", Printed);
        var fx = GameObject.Find("Explosion");
        // The explosion copy appears at the dynamite's position and is expected to be removed
        // within 5.1 s.
        Assert3(1, 2, 3, fx.transform.position);
        Host.Play(5.1f);
        Assert.True(fx == null);
    }

    [Fact]
    public void P5_DiamondGivesTheStarBonusAndGoes()
    {
        var gm = Manager();
        var diamond = Make("Diamond").AddComponent<Diamon>();
        diamond.gameObject.SendMessage("OnTriggerExit", Sphere().GetComponent<Collider>());
        // The frame lets the diamond's destruction complete before the null check.
        Host.Frame();
        Assert.Contains("Sound: coinSound", Printed);
        Assert.True(gm.ScoreStarPlusOne.activeSelf);
        Assert.True(diamond == null);
    }

    [Fact]
    public void P6_AsteroidsComeNearerFasterAndStartAgainBehindTheSphere()
    {
        Sphere().AddComponent<Sphere>().speed = 1;
        var rotator = Make("Rock", active: false);
        rotator.AddComponent<Rigidbody>();
        rotator.transform.position = new Vector3(0, 0, 30);
        rotator.AddComponent<RandomRotator>();
        rotator.SetActive(true);
        Host.Frame();
        var start = rotator.transform.position;
        var scale = rotator.transform.localScale;
        // Scale is expected to be a whole number from 1 to 14, the same on x and z.
        Assert.InRange(scale.x, 1, 14);
        Assert.Equal(scale.x, (int)scale.x);
        Assert.Equal(scale.x, scale.z);
        Assert.InRange(start.x, -150, 150);
        Assert.InRange(start.y, 20, 60);

        var zs = Enumerable.Range(0, 8).Select(_ => { Host.Frame(); return rotator.transform.position.z; }).ToArray();
        // The second step along z must be larger than the first, so the asteroid speeds up as it
        // comes nearer.
        Assert.True(30 - zs[0] < zs[0] - zs[1]);
        // Within 8 frames it must pass behind and start again at z 30, keeping its first x and y.
        Assert.Contains(30f, zs);
        Assert3(start.x, start.y, 30, rotator.transform.position);
    }

    [Fact]
    public void P7_AquariumReturnsToTheCameraAndDeadZoneFollows()
    {
        var cam = Make("Camera");
        cam.transform.position = new Vector3(0, 1, 0);
        var aquarium = Make("Aquarium", active: false);
        aquarium.transform.position = new Vector3(2, 3, 4);
        aquarium.AddComponent<Aquarium>().MyCamera = cam;
        aquarium.SetActive(true);
        Host.Frame();
        // The aquarium starts 2 above the camera; after the camera moves to y 10, leaving the
        // floor puts it back at 10 + 2 = 12 with x and z unchanged.
        cam.transform.position = new Vector3(0, 10, 0);
        Trigger2D(aquarium.transform, Make("Floor", tag: "Floor"), "OnTriggerExit2D");
        Assert3(2, 12, 4, aquarium.transform.position);

        var zone = Make("DeadZone").AddComponent<DeadZone>();
        zone.transform.position = new Vector3(0, -5, 0);
        zone.target = aquarium;
        Host.Frame();
        // The dead zone copies the target's x and z but keeps its own y of -5.
        Assert3(2, -5, 4, zone.transform.position);
    }
}
