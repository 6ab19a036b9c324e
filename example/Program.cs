// Plays the host's part for the ball game: builds the scene that a loaded Unity scene would hold,
// then plays frames, input and contacts through the engine stand-in in stubs/.
// Usage: dotnet run --project example [-- PX PY RX RY]  (press and release screen points)
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Four arguments are read with the invariant culture as press x, press y, release x and release y,
// in screen pixels. Any other count of arguments uses the defaults instead: press at (540, 900)
// and release at (480, 700).
var p = args.Length == 4 ? Array.ConvertAll(args, a => float.Parse(a, CultureInfo.InvariantCulture)) : new[] { 540f, 900f, 480f, 700f };

var root = new GameObject("Scene");
// The root stays inactive while the scene is built, so AddComponent calls no Awake or OnEnable
// yet. They run once the root is activated, after every field below has been set.
root.SetActive(false);
// Puts each object under the root unless a parent is given. An object made with active false stays
// inactive when the root is turned on, because activation skips children whose own flag is off.
GameObject Make(string name, string tag = "Untagged", Transform parent = null, bool active = true)
{
    var g = new GameObject(name) { tag = tag };
    g.transform.parent = parent ?? root.transform;
    g.SetActive(active);
    return g;
}
AudioClip Clip(string name) => new AudioClip { name = name };

var gm = Make("GameManager").AddComponent<GameManager>();
gm.UICanvas = Make("UICanvas");
gm.UICanvasAds2 = Make("UICanvasAds2", active: false);
gm.PanelWaitForAdsUnity = Make("PanelWaitForAdsUnity", active: false);
gm.addMoneyPanel = Make("addMoneyPanel", active: false);
gm.noMoneyPanel = Make("noMoneyPanel", active: false);
gm.settingPanel = Make("settingPanel", active: false);
gm.ScoreStarPlusOne = Make("ScoreStarPlusOne", active: false);
gm.Tutorial = Make("Tutorial");
gm.buttonWait = Make("buttonWait", active: false);
gm.CountDown = Make("CountDown");
gm.CanvasWaitRestart = Make("CanvasWaitRestart", active: false);
gm.ButtonContinue = Make("ButtonContinue", active: false);
gm.DirectionalLight = Make("Directional Light");
gm.DirectionalLight.AddComponent<Light>();
// The MainCamera tag lets Camera.main find this camera. With the camera at z -10, a 1080 by 1920
// screen and size 5, screen point (540, 900) maps to world x 0, y -0.31.
var cam = Make("Main Camera", "MainCamera");
cam.AddComponent<Camera>();
cam.transform.position = new Vector3(0, 0, -10);

var audioObject = Make("AudioController");
audioObject.AddComponent<AudioSource>();
var audio = audioObject.AddComponent<AudioController>();
audio.coinSound = Clip("coin");
audio.Explosion = Clip("explosion");
audio.shotSound = Clip("shot");
// Both fields get the same clip.
audio.bounseSound = audio.BounceSound = Clip("bounce");
audio.rimSound = new[] { Clip("rim") };
audio.PerfectSound = new[] { Clip("perfect") };
Make("MoneyManager").AddComponent<MoneyManager>();
var scoreText = Make("ScoreText").AddComponent<Text>();
Make("ScoreManager").AddComponent<ScoreManager>().scoreText = scoreText;

var basket = Make("Basket", "basket");
basket.transform.position = new Vector3(2, 3, 0);
// The prefab holder is inactive, so the scripts of its children never run. Instantiate copies
// StarFX's own active flag, which is on, so a copy comes out active.
var prefabs = Make("Prefabs", active: false);
var starPrefab = Make("StarFX", parent: prefabs.transform);
Make("StarShape", parent: starPrefab.transform).AddComponent<Collider2D>();
var wall = Make("Wall", "Wall");
wall.transform.position = new Vector3(4, 0, 0);
var star = Make("Star", "Star");
star.transform.position = new Vector3(1, 2, 0);
star.AddComponent<Collider2D>();
var floor = Make("Floor", "Floor");
floor.AddComponent<Collider2D>();

var ballObject = Make("Ball", "Ball");
ballObject.transform.position = new Vector3(0, -3, 0);
ballObject.AddComponent<Rigidbody2D>();
ballObject.AddComponent<Collider2D>();
Make("Shadow", parent: ballObject.transform);
Make("Skin", parent: ballObject.transform);
// The ball script is added after the body and the collider, so its GetComponent calls find them.
// Its fields are all filled in before the root's activation runs its Awake.
var ball = ballObject.AddComponent<BallController>();
ball.gameManager = gm;
ball.power = 5;
// The path printout below reads Dots children up to index 29, one less than this count.
ball.dotsValut = 30;
ball.dotPrefab = Make("Dot", parent: prefabs.transform);
ball.circle = Make("Circle", parent: prefabs.transform);
ball.star = starPrefab;
ball.dotsTransform = Make("Dots").transform;
ball.TrailFX = Make("Trail");
ball.TrailFX.AddComponent<ParticleSystem>();
ball.WallVibLeft = Make("WallVibLeft", active: false);
ball.WallVibRight = Make("WallVibRight", active: false);
ball.basket0 = Make("basket0");

// Runs Awake, then OnEnable, on each active script down the tree, in the order the objects were
// attached.
root.SetActive(true);
// The first frame calls Start on each active, enabled script before any Update runs.
Host.Frame();

Console.WriteLine($"Press at ({p[0]}, {p[1]}), release at ({p[2]}, {p[3]})");
Input.buttonsHeld.Add(0);
// Six frames with the button held move the pointer in equal steps from press to release. With the
// defaults, the second step is at (528, 860).
for (int i = 0; i <= 5; i++)
{
    Input.mousePosition = new Vector3(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5, 0);
    Host.Frame();
}
foreach (int i in new[] { 0, 10, 20, 29 })
    Console.WriteLine($"Path dot {i}: {ball.dotsTransform.GetChild(i).position}");
// Releasing the button and then playing one frame lets the ball script see the release.
Input.buttonsHeld.Remove(0);
Host.Frame();
Console.WriteLine($"Thrown: velocity {ballObject.GetComponent<Rigidbody2D>().velocity}");
while (ball.isShot) Host.Frame();
Console.WriteLine($"Safety timer's Continue at {Time.time:0.00} s: ball at {ballObject.transform.position}");

// Contacts are delivered by method name to every script on the ball, as the engine would deliver
// them. The wall sits at x 4, to the right of the ball.
ballObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = wall });
Console.WriteLine($"Wall contact: right wall effect shown {ball.WallVibRight.activeSelf}, left {ball.WallVibLeft.activeSelf}");
ballObject.SendMessage("OnTriggerEnter2D", star.GetComponent<Collider2D>());
Console.WriteLine($"Star: money {PlayerPrefs.GetInt("Money")}, star shown {star.activeSelf}");
ballObject.SendMessage("OnTriggerEnter2D", floor.GetComponent<Collider2D>());
// The message depends on which of the two prompts the miss turned on.
Console.WriteLine(gm.buttonWait.activeSelf ? "Miss: the wait button shows" : "Miss: the restart prompt shows");

// Any key missing from PlayerPrefs prints as 0, the GetInt default.
ball.Restart();
Console.WriteLine($"Restart: scoreValue {PlayerPrefs.GetInt("scoreValue")}, NB_No {PlayerPrefs.GetInt("NB_No")}, " +
    $"maxShotToAsk {PlayerPrefs.GetInt("maxShotToAsk")}, score text \"{scoreText.text}\"");
