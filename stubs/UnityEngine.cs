// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which can't be had here: only the members the game
// scripts call, kept in memory; nothing is drawn. Engine does the engine's own duties that the example and the tests
// drive: frames, coroutines, key presses and the scene. A rotation is kept as Euler angles, and nested rotations add
// up, which is exact for the turns about the vertical axis that the scene uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and any other original throws; the copy keeps the
        /// original's name where Unity adds "(Clone)", and components are shallow MemberwiseClone
        /// copies, so their references into the original are not redirected to the copy as Unity
        /// does.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (original as GameObject).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        /// <summary>
        /// Matches the whole name only, while Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Tries every component and silently ignores a missing receiver, where Unity's default
        /// logs an error when no script has the method.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var c in components.ToList()) Engine.Call(c, method, value);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var c in components.Skip(1))
            {
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        internal object Clone() => MemberwiseClone();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine; the routine lives in Engine rather
        /// than on this behaviour, so deactivating or destroying its object does not stop it, and
        /// only Engine.Clear does.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent
        {
            get => up;
            set
            {
                var (p, r) = (position, rotation);
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + Turn(localPosition, up.eulerAngles, 1);
            set => localPosition = up == null ? value : Turn(value - up.position, up.eulerAngles, -1);
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = up == null ? localRotation.eulerAngles : up.eulerAngles + localRotation.eulerAngles };
            set => localRotation.eulerAngles = up == null ? value.eulerAngles : value.eulerAngles - up.eulerAngles;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = new Quaternion { eulerAngles = value }; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }

        // Turns v as Unity does by Euler angles e (about z, then x, then y); sign -1 undoes the turn.
        static Vector3 Turn(Vector3 v, Vector3 e, int sign)
        {
            var steps = new[] { (2, e.z), (0, e.x), (1, e.y) };
            if (sign < 0) Array.Reverse(steps);
            foreach (var (axis, degrees) in steps)
            {
                float a = sign * degrees * MathF.PI / 180, c = MathF.Cos(a), s = MathF.Sin(a);
                if (axis == 2) v = new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
                else if (axis == 0) v = new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
                else v = new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
            }
            return v;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion { public Vector3 eulerAngles; }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
        public Vector3 velocity;
    }

    public class Collider : Component { }
    public class Renderer : Behaviour { }
    public class AudioSource : Behaviour { public float volume; }
    public class Canvas : Behaviour { }
    public class Sprite : Object { }
    public class HideInInspector : Attribute { }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum KeyCode { None, Escape }

    public static class AudioListener { public static bool pause; }
    public static class Time { public static float timeScale = 1, deltaTime; }
    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Input { public static bool GetKeyDown(KeyCode key) => key == Engine.key; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Random { static System.Random random = new System.Random(); public static int Range(int min, int max) => random.Next(min, max); }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the process only, where Unity saves the values to disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName, requested, openedURL;

        /// <summary>
        /// Records the name and empties the scene at once instead of loading anything; Unity would
        /// build the named scene.
        /// </summary>
        public static void LoadLevel(string name)
        {
            requested = name;
            Engine.Clear();
        }

        /// <summary>
        /// Logs and records the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("opened " + (openedURL = url));
    }

    // The engine's duties: the scene's objects, frames and coroutines.
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static List<GameObject> scene = new List<GameObject>();
        internal static KeyCode key;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator steps;
            public float wait;
        }

        // Empties the scene: its objects and coroutines are gone.
        public static void Clear()
        {
            foreach (var g in scene) foreach (var o in g.components.Append<Object>(g)) o.destroyed = true;
            scene.Clear();
            routines.Clear();
        }

        internal static void Run(IEnumerator steps)
        {
            var routine = new Routine { steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (routine.steps.MoveNext()) routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
            else routines.Remove(routine);
        }

        // One frame of the given length: Start once, then Update, on the enabled behaviours of active objects;
        // then the coroutines whose wait has passed in scaled time.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live.Where(b => b)) Call(b, "Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && (routine.wait -= Time.deltaTime) < 1e-4f) Resume(routine);
            key = KeyCode.None;
        }

        // A key held down for one frame.
        public static void Press(KeyCode down, float seconds)
        {
            key = down;
            Step(seconds);
        }

        // Calls the target's method of that name, public or not, when it has one.
        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, Any)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int resizeTextMaxSize;
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Image : Behaviour { public Sprite overrideSprite; }
    public class Slider : Behaviour { public float value; }
}
