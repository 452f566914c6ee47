// Stand-in for the game engine's core (UnityEngine): objects, components, the frame loop, scenes,
// coroutines and Invoke. No rendering or physics; the host and tests drive it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, doomed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Dead(Object o) => o is null || o.destroyed;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o) { o.doomed = true; Engine.doomed.Add(o); }
        /// <summary>
        /// Marks the object itself, or the object of a component, and Load then spares every object
        /// whose root is marked. So marking a child spares its whole tree here, unlike Unity, which
        /// keeps only root objects and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation here only sends Awake, through Wake, to scripts not yet awoken. Unity also
        /// sends OnEnable on activation and OnDisable on deactivation, which this stub never calls.
        /// </summary>
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            if (!Engine.building) Console.WriteLine($"[GameObject] {name}: {(value ? "on" : "off")}");
            Engine.Wake(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// The name is compared whole, so a path with slashes matches nothing here, unlike Unity,
        /// which follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that no object carries gives null here and any string is accepted, unlike Unity,
        /// which throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs to the first yield even on an inactive object, while Unity does not start a
        /// coroutine there and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Resume(c)) Engine.coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool real;
        internal double at;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as the engine does by default.
        public void SetParent(Transform newParent)
        {
            var p = position;
            var r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public class AsyncOperation
    {
        readonly string scene;
        bool allow = true;
        public float progress { get; internal set; }
        internal AsyncOperation(string scene) { this.scene = scene; }

        // Loading stops at 0.9 while activation is held; the scene switches in once it is allowed.
        public bool allowSceneActivation
        {
            get => allow;
            set { allow = value; Engine.Check(this); }
        }

        internal void Check() { if (allow && progress == 0.9f) SceneManagement.SceneManager.LoadScene(scene); }
    }

    public static class Time
    {
        internal static float scale = 1;

        public static float timeScale
        {
            get => scale;
            set { scale = value; Console.WriteLine($"[Time] timeScale {value}"); }
        }

        public static float deltaTime => Engine.step * scale;
    }

    public enum KeyCode { None, U }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[Debug] {message}");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// The engine's player loop, driven by the host and the tests: a fixed step of 0.02 s unscaled.
    /// Per frame: a pending scene load, then Start, Update, coroutines, Invokes, end-of-frame destroys.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>Tests set this so that a script's exception fails them instead of being printed.</summary>
        public static bool rethrow;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene, activeScene = "";
        internal static double time, realtime;
        internal static KeyCode keyUp;
        internal static bool building;
        static int frameCount;

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void PressKey(KeyCode key) => keyUp = key;
        public static void Run(float seconds) => Frames((int)Math.Round(seconds / step));

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>A trigger contact: OnTriggerEnter on the scripts of each object with the other's collider.</summary>
        public static void Contact(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || ca is null || cb is null || !ca.enabled || !cb.enabled)
            {
                Console.WriteLine($"[Physics] {a.name} - {b.name}: no contact");
                return;
            }
            foreach (var m in a.components.OfType<MonoBehaviour>().ToArray()) Call(m, "OnTriggerEnter", cb);
            foreach (var m in b.components.OfType<MonoBehaviour>().ToArray()) Call(m, "OnTriggerEnter", ca);
        }

        /// <summary>For tests: every object destroyed, time scale 1, PlayerPrefs emptied and kept in memory, no ads.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            coroutines.Clear(); invokes.Clear(); loading.Clear(); doomed.Clear();
            pendingScene = null; activeScene = "";
            keyUp = KeyCode.None;
            Time.scale = 1;
            PlayerPrefs.Reset();
            AudioListener.vol = 1;
            AdFill.Reset();
        }

        static void Frame()
        {
            frameCount++;
            realtime += step;
            time += Time.deltaTime;
            if (pendingScene != null) Load(pendingScene);
            foreach (var op in loading.ToArray()) { op.progress = 0.9f; op.Check(); }

            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Behaviours().Where(b => !b.started && b.awoken && b.isActiveAndEnabled && !Doomed(b)))
                {
                    b.started = again = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in Behaviours().Where(b => b.started && b.isActiveAndEnabled && !Doomed(b))) Call(b, "Update");
            keyUp = KeyCode.None;

            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frameCount && (c.real ? realtime : time) >= c.at - 1e-6 && !Resume(c)) coroutines.Remove(c);
            }
            foreach (var i in invokes.ToArray())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (time >= i.at - 1e-6)
                {
                    invokes.Remove(i);
                    Call(i.owner, i.method);
                }
            }
            foreach (var o in doomed.ToArray()) Kill(o);
            doomed.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
        static bool Doomed(Component c) => c.doomed || c.gameObject.doomed;

        static void Load(string name)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.WriteLine($"[Scene] no scene {name}");
                return;
            }
            foreach (var g in objects.Where(g => !Root(g).kept).ToArray()) Kill(g);
            loading.Clear();
            activeScene = name;
            building = true;
            build();
            building = false;
            Console.WriteLine($"[Scene] {name} loaded");
            foreach (var g in objects.Where(g => g.transform.parent is null).ToArray()) Wake(g);
        }

        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        /// <summary>Awake for each script of an object that has become active, and of its active children.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            for (int i = 0; i < g.transform.childCount; i++) Wake(g.transform.GetChild(i).gameObject);
        }

        internal static void Check(AsyncOperation op) { if (loading.Contains(op)) op.Check(); }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)o;
            objects.Remove(g);
            foreach (var k in g.components) k.destroyed = true;
            while (g.transform.childCount > 0) Kill(g.transform.GetChild(0).gameObject);
            g.transform.SetParent(null);
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e) when (!rethrow)
            {
                Console.WriteLine($"[Exception] {c.owner.name}: {e.Message}");
                return false;
            }
            c.frame = frameCount;
            c.real = c.routine.Current is WaitForSecondsRealtime;
            // Any other yield, such as null, a nested Coroutine or an AsyncOperation, resumes on
            // the next frame here, unlike Unity, which waits for a nested coroutine or an
            // operation to finish.
            c.at = c.routine.Current switch
            {
                WaitForSeconds w => time + w.seconds,
                WaitForSecondsRealtime r => realtime + r.seconds,
                _ => 0
            };
            return true;
        }

        /// <summary>Calls a script's method by name, public or private, as the engine's messages do.</summary>
        static void Call(MonoBehaviour target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e) when (!rethrow)
            {
                Console.WriteLine($"[Exception] {target.name}.{method}: {e.InnerException.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Engine.loading.Add(op);
            return op;
        }
    }
}
