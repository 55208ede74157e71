// Stand-in for the Unity engine (UnityEngine), which cannot be had here: only the types and members
// that the game's scripts, the other stand-ins, the example and the tests call, with the rules of
// objects, messages, time and scenes that the jobs rest on. No rendering, physics, serialisation or
// editor. EngineHost is the host's part, for the example and the tests.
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

        /// <summary>
        /// False for null and, as in Unity, for an object that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            // Only GameObjects in the queue are acted on at frame end, so a component passed here
            // is dropped unchanged, unlike Unity, which removes the component.
            EngineHost.destroyQueue.Add(o);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Finds only active objects.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            component.Sync();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the method of that name, private ones included, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script has is silently ignored, and inactive objects still receive
            // the call. Unity instead reports an error for a message with no receiver and sends no
            // messages to inactive objects.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Sync()
        {
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// A plain field: moving a parent leaves its children's positions as they were, whereas in
        /// Unity children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                EngineHost.Sync(gameObject);
            }
        }

        internal IEnumerable<Transform> Children { get { return children.ToArray(); } }

        /// <summary>
        /// Sees inactive children too, as FindChild does.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            // Matches a direct child by exact name only; Unity's lookup also walks a path such as
            // "a/b".
            return children.Find(child => child.name == name);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Sync();
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// Gets Awake when its object is first active, OnEnable and OnDisable when it goes live or not,
    /// Start once before its first Update, and Update every frame while live.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private bool isAwake, isLive;
        internal bool isStarted;

        internal override void Sync()
        {
            if (EngineHost.loading)
            {
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                // Coroutines stop when their object is deactivated or destroyed.
                EngineHost.timers.RemoveAll(timer => timer.owner == this && timer.routine != null);
            }
            else if (!isAwake)
            {
                isAwake = true;
                Call("Awake");
            }
            if (isLive != isActiveAndEnabled)
            {
                isLive = !isLive;
                Call(isLive ? "OnEnable" : "OnDisable");
            }
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        /// <summary>
        /// Runs in scaled time, so a time scale of 0 holds it.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.timers.Add(new EngineHost.Timer { owner = this, due = EngineHost.time + time, repeat = repeatRate, method = methodName });
        }

        /// <summary>
        /// Runs the routine to its first yield; a WaitForSeconds holds it in scaled time, anything
        /// else until the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // A yielded nested routine is neither run nor waited for here, unlike Unity, where
                // yielding a coroutine waits until it finishes.
                EngineHost.timers.Add(new EngineHost.Timer { owner = this, due = EngineHost.time + (wait == null ? 0 : wait.seconds), routine = routine });
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public int MoveKey(int index, Keyframe key)
        {
            // Overwrites the key in place and keeps its index; Unity may reorder keys by time and
            // return the new index.
            keys[index] = key;
            return index;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop is called, whereas Unity clears isPlaying when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class LensFlare : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Ints in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            EngineHost.nextScene = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(EngineHost.scenes[index].name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            // Only prints a line; the program keeps reading commands, while a Unity player would
            // close.
            Console.WriteLine("[quit]");
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The host's part: scenes registered in build order, loading, frames of 0.02 s, keys.
    /// </summary>
    public static class EngineHost
    {
        private const float FrameTime = 0.02f;
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double time;
        internal static bool loading;
        internal static string nextScene;
        private static KeyCode? nextKey;

        internal class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public float repeat;
            public string method;
            public IEnumerator routine;
        }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>
        /// A scene without a builder loads empty.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static void Load(string name)
        {
            nextScene = name;
            LoadNextScene();
        }

        /// <summary>
        /// The key is down in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            nextKey = key;
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Input.keyDown = nextKey;
            nextKey = null;
            foreach (MonoBehaviour script in LiveScripts().Where(script => script.isStarted))
            {
                if (script.isActiveAndEnabled)
                {
                    script.Call("Update");
                }
            }
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due <= time && timers.Remove(timer))
                {
                    if (timer.routine != null)
                    {
                        timer.owner.StartCoroutine(timer.routine);
                        continue;
                    }
                    if (timer.repeat > 0)
                    {
                        timer.due += timer.repeat;
                        timers.Add(timer);
                    }
                    timer.owner.Call(timer.method);
                }
            }
            Input.keyDown = null;
            foreach (GameObject go in destroyQueue.OfType<GameObject>().ToArray())
            {
                Kill(go);
            }
            destroyQueue.Clear();
            LoadNextScene();
        }

        /// <summary>
        /// Loads a scene asked for, then starts the scripts that went live in this frame, so each
        /// starts before its first Update and before any trigger that the host sends.
        /// </summary>
        private static void LoadNextScene()
        {
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
                {
                    Kill(go);
                }
                timers.Clear();
                Application.loadedLevel = scenes.FindIndex(scene => scene.name == name);
                Application.loadedLevelName = name;
                Console.WriteLine("[scene] " + name);
                loading = true;
                scenes.Find(scene => scene.name == name).build?.Invoke();
                loading = false;
                foreach (Component component in objects.SelectMany(go => go.components).ToArray())
                {
                    component.Sync();
                }
            }
            foreach (MonoBehaviour script in LiveScripts().Where(script => !script.isStarted))
            {
                if (script.isActiveAndEnabled)
                {
                    script.isStarted = true;
                    script.Call("Start");
                }
            }
        }

        private static MonoBehaviour[] LiveScripts()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
        }

        internal static void Sync(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                component.Sync();
            }
            foreach (Transform child in go.transform.Children)
            {
                Sync(child.gameObject);
            }
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Transform child in go.transform.Children)
            {
                Kill(child.gameObject);
            }
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                // Live scripts get OnDisable, but OnDestroy is never sent here, unlike Unity,
                // which sends it to scripts being destroyed.
                component.Sync();
            }
            objects.Remove(go);
            timers.RemoveAll(timer => timer.owner.gameObject == go);
        }
    }
}
