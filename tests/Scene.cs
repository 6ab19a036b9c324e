using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene and reads what the stand-in prints (sounds, ads, URLs).
/// Builds the objects the game's scene would hold; panels start hidden, clips are named after
/// their fields.
/// </summary>
public abstract class Scene : IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore the console for the next test.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected Scene()
    {
        Host.Clear();
        Console.SetOut(printed);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Printed => printed.ToString();

    /// <summary>
    /// The parent is set before activation so an object made under an inactive parent, as prefabs
    /// are, does not run as live.
    /// </summary>
    protected static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    protected static GameManager Manager()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        // Every public GameObject field of GameManager gets its own inactive object named after
        // the field, so each panel starts hidden and tests can check activeSelf.
        foreach (var f in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(gm, Make(f.Name, active: false));
        gm.DirectionalLight.AddComponent<Light>();
        var audio = Make("AudioController");
        audio.AddComponent<AudioSource>();
        var clips = audio.AddComponent<AudioController>();
        foreach (var f in typeof(AudioController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(clips, new AudioClip { name = f.Name });
        // Two rim clips, indexed by BallId in the ball tests.
        clips.rimSound = new[] { new AudioClip { name = "rim0" }, new AudioClip { name = "rim1" } };
        Make("MoneyManager").AddComponent<MoneyManager>();
        Make("ScoreManager").AddComponent<ScoreManager>().scoreText = Make("ScoreText").AddComponent<Text>();
        return gm;
    }

    /// <summary>The ball at the origin with power 10 and 30 dots, a basket at (2, 3), after one frame.</summary>
    protected static BallController Ball(GameManager gm)
    {
        // Prefabs sit under an inactive parent so their templates stay hidden while their copies
        // become active.
        var prefabs = Make("Prefabs", active: false);
        var go = Make("Ball", active: false, tag: "Ball");
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        // Child order matters: Shadow is child 0 and Skin child 1, where the animated ball is
        // expected.
        Make("Shadow", go);
        Make("Skin", go);
        var ball = go.AddComponent<BallController>();
        ball.gameManager = gm;
        ball.power = 10;
        ball.dotsValut = 30;
        ball.dotPrefab = Make("Dot", prefabs);
        ball.circle = Make("Circle", prefabs);
        ball.star = Make("StarFX", prefabs);
        Make("StarShape", ball.star).AddComponent<Collider2D>();
        ball.dotsTransform = Make("Dots").transform;
        ball.TrailFX = Make("Trail");
        ball.TrailFX.AddComponent<ParticleSystem>();
        ball.WallVibLeft = Make("WallVibLeft", active: false);
        ball.WallVibRight = Make("WallVibRight", active: false);
        ball.basket0 = Make("basket0");
        Make("Basket", tag: "basket").transform.position = new Vector3(2, 3, 0);
        // The ball is activated only after all its fields are set, and one frame then runs its
        // set-up.
        go.SetActive(true);
        Host.Frame();
        return ball;
    }

    /// <summary>Press, drag over one frame, release.</summary>
    protected static void Throw(float px, float py, float rx, float ry)
    {
        Input.mousePosition = new Vector3(px, py, 0);
        Input.buttonsHeld.Add(0);
        Host.Frame();
        Input.mousePosition = new Vector3(rx, ry, 0);
        Host.Frame();
        Input.buttonsHeld.Remove(0);
        Host.Frame();
    }

    /// <summary>
    /// Reuses the other object's Collider2D if it has one, otherwise adds one, so repeated triggers
    /// with the same object work.
    /// </summary>
    protected static void Trigger2D(Component target, GameObject other, string message = "OnTriggerEnter2D") =>
        target.gameObject.SendMessage(message, other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>());

    /// <summary>
    /// Each call makes a new object whose name and tag are both the given tag.
    /// </summary>
    protected static void Collide2D(Component target, string tag) =>
        target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Make(tag, tag: tag) });

    /// <summary>
    /// Compares each axis to 3 decimal places, so float rounding does not fail the test.
    /// </summary>
    protected static void Assert3(float x, float y, float z, Vector3 v)
    {
        Assert.Equal(x, v.x, 3);
        Assert.Equal(y, v.y, 3);
        Assert.Equal(z, v.z, 3);
    }
}
