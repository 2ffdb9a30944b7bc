// Stand-in for the Unity engine: only the members that the game's scripts, the example and the
// tests call. No rendering, physics, navigation or particle simulation: the host (example/)
// builds each scene's objects through Player.Builder and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public enum KeyCode { Escape }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion {
        public static Quaternion identity;
    }

    public struct Particle {
        public float energy;
        public Vector3 position;
    }

    public class Object {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            return original is GameObject ? clone as T : clone.transform as T;
        }

        /// <summary>
        /// Unlike Unity, which also destroys a single component, this casts to GameObject. The
        /// removal runs in the timer pass of the frame in which the delay falls due and takes the
        /// children along.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Player.After(t, null, ((GameObject)obj).Remove);
        public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            Player.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SendMessage(string method, object value = null) {
            var received = false;
            foreach (var component in components.ToArray()) received |= Player.Call(component, method, value);
            if (!received) Player.Print("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name) => Player.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Player.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        internal void Remove() {
            Player.Objects.Remove(this);
            foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        public Vector3 position, eulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void DetachChildren() {
            foreach (var child in children.ToArray()) child.parent = null;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void Invoke(string method, float time) => Player.After(time, gameObject, () => Player.Call(this, method));

        /// <summary>
        /// Every yield must be a WaitForSeconds here; Unity also accepts null and other yield
        /// instructions.
        /// </summary>
        public void StartCoroutine(string method) => Step((IEnumerator)GetType().GetMethod(method, Player.Flags).Invoke(this, null));

        // Runs the coroutine to its next WaitForSeconds and resumes it when that time has passed.
        void Step(IEnumerator routine) {
            try {
                if (routine.MoveNext()) Player.After(((WaitForSeconds)routine.Current).seconds, gameObject, () => Step(routine));
            } catch (Exception e) {
                Player.Report(e);
            }
        }

        public static void print(object message) => Player.Print(message);
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Collider : Component { }

    public class Collision {
        public GameObject gameObject;
    }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                var camera = GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
                return camera != null && camera.enabled ? camera : null;
            }
        }
    }

    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) => Player.Print("PlayOneShot " + clip.name);
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class NavMeshAgent : Component {
        public Vector3 destination;
    }

    public class ParticleEmitter : Component {
        Particle[] store = new Particle[0];
        public float maxEnergy;

        // Read and written as copies, as the engine hands them over.
        public Particle[] particles { get => (Particle[])store.Clone(); set => store = (Particle[])value.Clone(); }

        public int particleCount => store.Length;
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) => Player.keys.Contains(key);
        /// <summary>
        /// Both report true only in the frame after a Tap; Unity reports a key's release in a later
        /// frame than its press.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => Player.keys.Contains(key);
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Mathf {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Debug {
        public static void Log(object message) => Player.Print(message);
    }

    public static class Resources {
        // No art ships: a blank asset named after the path's last part.
        public static T Load<T>(string path) where T : Object, new() => new T { name = path.Split('/').Last() };
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves them between runs.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application {
        /// <summary>
        /// Fixed values; in Unity both come from the project's settings.
        /// </summary>
        public const string companyName = "DefaultCompany";
        public const string bundleIdentifier = "com.DefaultCompany.Game";
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) {
            Player.Print("LoadLevel " + name);
            Player.nextLevel = name;
        }

        /// <summary>
        /// Quit and OpenURL only log the call; Unity quits the player and opens the link.
        /// </summary>
        public static void Quit() => Player.Print("Quit");
        public static void OpenURL(string url) => Player.Print("OpenURL " + url);
    }

    public static class Screen {
        public static int sleepTimeout;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Handheld {
        /// <summary>
        /// Only logs; Unity vibrates the device.
        /// </summary>
        public static void Vibrate() => Player.Print("Vibrate");
    }

    /// <summary>
    /// The host's side: the open scene's objects, the log of engine effects, the scene builder
    /// that the host registers, and the frame loop.
    /// </summary>
    public static class Player {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>();
        public static Action<string> Builder;
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string nextLevel;
        static float now;
        static readonly List<(float due, GameObject owner, Action run)> timers = new List<(float, GameObject, Action)>();

        public static void Tap(KeyCode key) => keys.Add(key);

        // Every object leaves with its timers; the new scene's scripts get their Start at once.
        public static void Open(string level) {
            Objects.Clear();
            timers.Clear();
            nextLevel = null;
            Application.loadedLevelName = level;
            Builder?.Invoke(level);
            Run("Start");
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Run("Start");
            Run("Update");
            Run("LateUpdate");
            // What falls due now, a Destroy asked for by one of these among it.
            while (timers.Where(t => t.due <= now).OrderBy(t => t.due).FirstOrDefault() is { run: not null } timer) {
                timers.Remove(timer);
                if (timer.owner == null || Objects.Contains(timer.owner)) timer.run();
            }
            keys.Clear();
            if (nextLevel != null) Open(nextLevel);
        }

        // Start runs once for each enabled script on an active object, before its first Update.
        static void Run(string method) {
            foreach (var o in Objects.ToArray())
                foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeInHierarchy && script.enabled && script.started != (method == "Start")) {
                        script.started = true;
                        Call(script, method);
                    }
        }

        internal static void After(float seconds, GameObject owner, Action run) => timers.Add((now + seconds, owner, run));

        internal static void Print(object message) => Log.Add(message + "");

        internal static void Report(Exception e) => Print(e.GetType().Name + ": " + e.Message);

        // Calls a script's method, public or not, with its one argument if it takes one; an
        // exception is logged and the frame goes on.
        internal static bool Call(object target, string method, object arg = null) {
            var found = target.GetType().GetMethod(method, Flags);
            if (found == null) return false;
            try {
                found.Invoke(target, found.GetParameters().Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                Report(e.InnerException);
            }
            return true;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public Sprite sprite;
    }

    public class Button : Component { }
}

namespace UnityEngine.Advertisements {
    // Nothing of the ads package is called; this type only lets its using compile.
    public static class Advertisement { }
}
