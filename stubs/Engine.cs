// Stand-in for the Unity engine, written from the calls of src/; it is not Unity. It keeps the
// scene, the components' life cycle and the frame loop that a host (the example or a test) plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A copy at the root with the same active state, its components' fields and its children.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = Copy(original);
            copy.transform.localPosition = original.transform.position;
            if (copy.activeSelf) copy.Propagate(true);
            return copy;
        }

        static GameObject Copy(GameObject source)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                // Like Unity, public and [SerializeField] fields of scripts are copied; the
                // stand-in's own components copy their whole state.
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                            f.SetValue(n, f.GetValue(c));
                // Field values are copied as they are, so a reference to a child of the original
                // still points into the original. Unity, by contrast, remaps references within the
                // copied hierarchy.
                n.gameObject = copy;
                copy.components.Add(n);
            }
            foreach (Transform child in source.transform) Copy(child.gameObject).transform.Attach(copy.transform);
            return copy;
        }

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.doomed.Add((obj, Time.time));

        public static void Destroy(Object obj, float t) => Host.doomed.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy != was) Propagate(!was);
        }

        /// <summary>Awake and OnEnable, or OnDisable, down the children whose state follows this one.</summary>
        internal void Propagate(bool on)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (on) mb.Activate();
                else mb.Deactivate();
            }
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// A name containing slashes is matched as a whole, unlike Unity, which reads it as a path.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Calls the method, private too, on each script of this object, as the engine
        /// delivers contacts and animation events.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script answers is ignored without notice, unlike Unity's default,
            // which logs an error for a missing receiver.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                mb.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy) mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        [NonSerialized] bool awoken;
        [NonSerialized] internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled) Call("OnEnable");
        }

        internal void Deactivate()
        {
            if (enabled) Call("OnDisable");
            Host.routines.RemoveAll(r => r.owner == this);
        }

        internal void Call(string name, object value = null)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>The parent's position plus the local one (the parent's rotation and scale are left out).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>What the engine does between frames, called by the host.</summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static int frameCount;

        /// <summary>One frame: time moves on, Start, FixedUpdate (not while the time scale is 0),
        /// Update, coroutines, then the destroys that are due.</summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame is exactly 0.02 s of game time times the time scale, and FixedUpdate runs
            // exactly once per frame. In Unity, by contrast, frame time varies and FixedUpdate may
            // run zero or several times per frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Playing())
            {
                mb.started = true;
                mb.Call("Start");
            }
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < frameCount && Time.time >= r.resumeAt) Step(r);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            Input.keysDown.Clear();
        }

        /// <summary>Plays frames for the given seconds of game time.</summary>
        public static void Play(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / Time.fixedDeltaTime); n > 0; n--) Frame();
        }

        /// <summary>An empty scene, PlayerPrefs and clock for the next run.</summary>
        public static void Clear()
        {
            foreach (var g in GameObject.scene) g.destroyed = true;
            GameObject.scene.Clear();
            routines.Clear();
            doomed.Clear();
            frameCount = 0;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.prefs.Clear();
            Resources.registered.Clear();
            Input.mousePosition = Vector3.zero;
            Input.buttonsHeld.Clear();
            Input.keysDown.Clear();
            Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
        }

        static List<MonoBehaviour> Playing() => GameObject.scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled && !mb.started).ToList();

        static void Each(string method)
        {
            foreach (var mb in GameObject.scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Call(method);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator included, waits
            // only one frame. Unity instead runs a nested coroutine to its end first.
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void Kill(Object obj)
        {
            // Only GameObjects are removed, so destroying a component does nothing here, unlike
            // Unity, which removes it. No OnDisable or OnDestroy is called on the killed scripts
            // either, unlike Unity.
            if (obj.destroyed || !(obj is GameObject g)) return;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.Attach(null);
            GameObject.scene.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
        }
    }
}
