// Stand-in for the Unity engine's core types (UnityEngine): objects, components, behaviours, time,
// input and the small value types that the game's scripts call. Plain code: no rendering and no
// physics. Frames, scene loading and coroutines are run by SceneManager (SceneManager.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            SceneManager.destroyQueue.Add(obj);
        }

        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return SceneManager.ActiveObjects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Objects that become active get Awake now, and Start before their next Update.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && activeInHierarchy)
            {
                SceneManager.AwakeAll(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>An active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Compares only the object's own name. Unity's GameObject.Find also accepts a path
            // with "/" and searches down the hierarchy, which this stub does not.
            return SceneManager.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        /// <summary>Calls the named method, public or not, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // When no behaviour has the method, nothing happens here. Unity's SendMessage, with
            // its default RequireReceiver option, reports an error in that case.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                b.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field with no hierarchy behind it. Moving a parent does not move its children,
        /// unlike Unity, where a child's position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this); else SceneManager.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else SceneManager.roots.Add(gameObject);
        }

        /// <summary>A direct child of that name, active or not.</summary>
        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal readonly List<SceneManager.Routine> routines = new List<SceneManager.Routine>();
        internal readonly List<SceneManager.Routine> invokes = new List<SceneManager.Routine>();

        /// <summary>Runs the routine up to its first yield now; SceneManager goes on with it each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new SceneManager.Routine { steps = routine };
            routines.Add(r);
            r.Step();
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds, of scaled time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new SceneManager.Routine { method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        static readonly Dictionary<Tuple<Type, string>, System.Reflection.MethodInfo> methods = new Dictionary<Tuple<Type, string>, System.Reflection.MethodInfo>();

        internal void Call(string methodName, params object[] args)
        {
            var key = Tuple.Create(GetType(), methodName);
            System.Reflection.MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                methods[key] = m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            }
            if (m != null)
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Scaled time since the start.</summary>
        public static float time { get { return (float)SceneManager.scaledTime; } }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>Holds the key down for the next frame only.</summary>
        public static void HoldForFrame(KeyCode key)
        {
            held.Add(key);
        }

        internal static void Release()
        {
            held.Clear();
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return SceneManager.LoadSceneAsync(index);
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity opens it.
            Console.WriteLine("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            // Prints and raises quitting but leaves the process running, unlike Unity's Quit,
            // which closes the application.
            Console.WriteLine("[Application] Quit");
            if (quitting != null) quitting();
        }
    }

    public class AsyncOperation
    {
        /// <summary>Stops at 0.9 until the scene is loaded, then 1.</summary>
        public float progress;
        public bool isDone;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Turns v by the rotation q.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is discarded. Unity's HeaderAttribute keeps it in its header field for
        /// the Inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The last trigger set, for the host to show.</summary>
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            // Only records the name. No state machine runs, so unlike Unity no transition takes
            // place.
            lastTrigger = name;
        }
    }

    public class Animation : Behaviour
    {
        public string playing;

        public void Play(string clip)
        {
            playing = clip;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public enum AndroidActivityIndicatorStyle { InversedLarge }

    /// <summary>The device's activity spinner: each call prints what it was asked.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Console.WriteLine("[Handheld] SetActivityIndicatorStyle " + style);
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("[Handheld] StartActivityIndicator");
        }
    }
}
