// Stand-in for the Unity engine's services and built-in components, written from the calls of
// src/; it is not Unity. What a player would see or hear is printed as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s with no setter, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { A, Space }

    /// <summary>State the host sets: the pointer, the held buttons and the keys pressed this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which saves PlayerPrefs
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("Vibrate");
    }

    /// <summary>What the host registered under each path.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object => registered.TryGetValue(path, out var o) ? o as T : null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Fixed, unlike Unity, where the 2D gravity can be set.
        /// </summary>
        public static Vector2 gravity => new Vector2(0, -9.81f);
    }

    public enum RigidbodyConstraints2D { None, FreezeRotation }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once by force times 0.02 over mass, unlike Unity, which adds
            // forces up and applies them in the next physics step. For example, a force of (0,
            // 100) on mass 1 adds 2 to y.
            if (!isKinematic) velocity = velocity + force * Time.fixedDeltaTime / mass;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force / mass;
    }

    public class Collider : Behaviour { }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class Animator : Behaviour
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public enum ParticleSystemShapeType { Circle, Box }

    /// <summary>The modules are views whose setters write through to the system.</summary>
    public class ParticleSystem : Component
    {
        public bool emissionEnabled;
        public MinMaxGradient startColor;
        public float startSizeX = 1, startSizeY = 1;
        public ParticleSystemShapeType shapeType;

        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };
        public ShapeModule shape => new ShapeModule { system = this };

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
            public float startSizeX { get => system.startSizeX; set => system.startSizeX = value; }
            public float startSizeY { get => system.startSizeY; set => system.startSizeY = value; }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;
            public ParticleSystemShapeType shapeType { get => system.shapeType; set => system.shapeType = value; }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    /// <summary>An orthographic camera looking along z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// Handles only an orthographic view and ignores the camera's rotation, unlike Unity, which
        /// applies the camera's full projection and orientation.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x - 0.5f) * 2 * orthographicSize * pixelWidth / pixelHeight, (p.y - 0.5f) * 2 * orthographicSize, p.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object { }

    public class Renderer : Behaviour
    {
        [NonSerialized] Material own;
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
