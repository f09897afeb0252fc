// Stand-in for the Unity engine: only the members that src/ and host/ call, with Unity's frame loop
// (Awake, Start, Update, Invoke, coroutines, scaled time, scene switch). Nothing is drawn: what a player
// would notice is printed, one line each. Engine is the stand-in's own entry point for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace AOT { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<int> buildScene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static bool quit;
        internal static bool building;
        internal static double now;
        static int pendingLevel = -1;
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();

        public static void Say(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        public static void Load(int level)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Application.loadedLevel = level;
            building = true;
            buildScene(level);
            building = false;
            Say("scene " + level + " loaded");
            foreach (GameObject g in objects.Where(o => o.activeInHierarchy).ToList())
                Awaken(g);
        }

        internal static void Awaken(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            foreach (Transform child in g.transform) Awaken(child.gameObject);
        }

        internal static void LoadAfterFrame(int level) { pendingLevel = level; }
        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, now + delay)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && i.method == method); }
        internal static void StopCoroutinesOfHidden() { coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy); }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null || !routine.MoveNext()) return;
            coroutines.Add((owner, routine, routine.Current is WaitForSeconds w ? now + w.seconds : now));
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            now += Time.deltaTime;
            Time.time = (float)now;
            List<GameObject> active = objects.Where(o => o.activeInHierarchy).ToList();
            // Velocity moves the body with no gravity, drag or collision, unlike Unity physics,
            // which applies gravity by default.
            foreach (Rigidbody body in active.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
                body.transform.position += body.velocity * Time.deltaTime;
            List<MonoBehaviour> scripts = active.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in scripts.Where(m => !m.started && m.Running))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (MonoBehaviour m in scripts.Where(m => m.started && m.Running))
                Send(m, "Update");
            foreach (var i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(i);
                Send(i.owner, i.method);
            }
            foreach (var c in coroutines.Where(c => c.at <= now + 1e-6).ToList())
            {
                coroutines.Remove(c);
                if (c.owner.gameObject.activeInHierarchy) StartCoroutine(c.owner, c.routine);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        /// <summary>Calls a script's message method, as Unity does, by name; an exception is printed and play goes on.</summary>
        public static void Send(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                if (m.Invoke(target, m.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Say("error: " + e.InnerException.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            active = value;
            if (Engine.building) return;
            Engine.Say(name + (value ? " shown" : " hidden"));
            if (value) Engine.Awaken(this);
            else Engine.StopCoroutinesOfHidden();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag no object uses gives null here, while Unity throws for a tag not defined in
            // the project.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>Euler angles in degrees.</summary>
        public Vector3 rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 forward
        {
            get
            {
                double x = rotation.x * Math.PI / 180, y = rotation.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }

        public void Rotate(Vector3 eulers)
        {
            // Angles are added one by one and wrapped at 360, whereas Unity composes the turn as a
            // rotation in local space, so results differ once more than one axis is turned.
            rotation = new Vector3((rotation.x + eulers.x) % 360, (rotation.y + eulers.y) % 360, (rotation.z + eulers.z) % 360);
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            rotation = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI),
                (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            // Trailing zeros are dropped, giving (10, 10, 1); Unity prints a fixed number of
            // decimals.
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0f, y + 0f, z + 0f);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Running { get { return enabled && gameObject.activeInHierarchy; } }
        public static void print(object message) { Engine.Say(message?.ToString()); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public void StartCoroutine(string methodName) { Engine.Send(this, methodName); }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>Acceleration, the only mode: mass plays no part.</summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force * Time.deltaTime; }
    }

    public class Collider : Component { }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only prints: the parameter is not kept, where a Unity Animator stores it.
        /// </summary>
        public void SetBool(string name, bool value) { Engine.Say(gameObject.name + " animator " + name + " = " + (value ? "true" : "false")); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!AudioListener.pause) Engine.Say("sound " + clip?.name);
        }
    }

    public static class AudioListener { public static bool pause; }
    public class Material : Object { }
    public class Sprite : Object { }

    public static class RenderSettings
    {
        static Material sky;
        public static Material skybox { get { return sky; } set { sky = value; Engine.Say("skybox " + value?.name); } }
    }

    public static class Screen { public static int sleepTimeout; }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void Quit() { Engine.Say("quit"); Engine.quit = true; }
        public static void OpenURL(string url) { Engine.Say("open " + url); }
        public static void LoadLevel(int index) { Engine.LoadAfterFrame(index); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, where Unity writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; Engine.Say("saved " + key + " = " + value); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value;
        public string text
        {
            get { return value; }
            set
            {
                if (value == this.value) return;
                this.value = value;
                Engine.Say(gameObject.name + ": " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Starts false here; a new Unity Button starts interactable.
        /// </summary>
        public bool interactable;
    }
}
