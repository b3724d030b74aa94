// Stand-in for Unity's scene loading and player loop (UnityEngine.SceneManagement). The host adds
// each scene to the build with the code that builds its objects, and runs the frames: Start before
// a behaviour's first Update, then Update, coroutines and Invoke, LateUpdate, deferred Destroy and
// scene loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>A coroutine, or an InvokeRepeating where method is set.</summary>
        internal class Routine
        {
            public IEnumerator steps;
            public object wait;
            public double due;
            public int frame;
            public string method;
            public float repeat;
            public bool done;

            public bool Ready()
            {
                if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
                return wait is WaitForSeconds || method != null ? scaledTime >= due - 1e-6 : frameCount > frame;
            }

            public void Step()
            {
                if (!steps.MoveNext())
                {
                    done = true;
                    return;
                }
                wait = steps.Current;
                frame = frameCount;
                if (wait is WaitForSeconds) due = scaledTime + ((WaitForSeconds)wait).seconds;
            }
        }

        static readonly Dictionary<string, KeyValuePair<int, Action>> build = new Dictionary<string, KeyValuePair<int, Action>>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static double scaledTime;
        internal static int frameCount;
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static Scene active;
        static bool inFrame, building;
        static string pending;
        static AsyncOperation pendingAsync;
        static string asyncName;

        /// <summary>How many scenes have been loaded so far.</summary>
        public static int loads { get; private set; }

        /// <summary>Adds a scene to the build: its name, build index and the code that builds its objects.</summary>
        public static void AddToBuild(string name, int buildIndex, Action builder)
        {
            build[name] = new KeyValuePair<int, Action>(buildIndex, builder);
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Loads at the end of the frame that asks, or at once between frames.</summary>
        public static void LoadScene(string name)
        {
            if (!build.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            pending = name;
            if (!inFrame) Load();
        }

        public static void LoadScene(int buildIndex)
        {
            LoadScene(NameOf(buildIndex));
        }

        /// <summary>Loads in the background: progress rises each frame up to 0.9, then the scene loads.</summary>
        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            asyncName = NameOf(buildIndex);
            pendingAsync = new AsyncOperation();
            return pendingAsync;
        }

        static string NameOf(int buildIndex)
        {
            foreach (var s in build)
            {
                if (s.Value.Key == buildIndex) return s.Key;
            }
            throw new ArgumentException("No scene at build index " + buildIndex);
        }

        static void Load()
        {
            foreach (GameObject g in roots) Forget(g);
            roots = new List<GameObject>();
            destroyQueue.Clear();
            unstarted.Clear();
            active = new Scene { name = pending, buildIndex = build[pending].Key };
            building = true;
            build[pending].Value();
            building = false;
            pending = null;
            loads++;
            foreach (GameObject g in roots.ToArray())
            {
                if (g.activeSelf) AwakeAll(g);
            }
        }

        static void Forget(GameObject g)
        {
            g.destroyed = true;
            for (int i = 0; i < g.transform.childCount; i++) Forget(g.transform.GetChild(i).gameObject);
        }

        /// <summary>Awake for each behaviour under g that is active and has not woken yet.</summary>
        internal static void AwakeAll(GameObject g)
        {
            if (building) return;
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    unstarted.Add(b);
                    b.Call("Awake");
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            for (int i = 0; i < g.transform.childCount; i++)
            {
                foreach (GameObject c in Tree(g.transform.GetChild(i).gameObject)) yield return c;
            }
        }

        /// <summary>Every active object of the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        static List<MonoBehaviour> Running()
        {
            return ActiveObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static bool Live(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Start for each live behaviour that has not started, before its first Update or LateUpdate.</summary>
        static void StartNew()
        {
            foreach (MonoBehaviour b in unstarted.ToList())
            {
                if (!Live(b)) continue;
                unstarted.Remove(b);
                b.Call("Start");
            }
        }

        /// <summary>Runs one frame of that many seconds; input, if any, comes before the Updates.</summary>
        public static void RunFrame(float seconds, Action input = null)
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            StartNew();
            if (input != null) input();
            StartNew();
            foreach (MonoBehaviour b in Running()) if (Live(b)) b.Call("Update");
            foreach (GameObject g in ActiveObjects().ToList())
            {
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                {
                    foreach (Routine r in b.routines.ToList().Where(r => r.Ready()))
                    {
                        if (g.activeInHierarchy && b.routines.Contains(r)) r.Step();
                    }
                    b.routines.RemoveAll(r => r.done);
                    foreach (Routine r in b.invokes.ToList().Where(r => r.Ready()))
                    {
                        r.due += r.repeat;
                        b.Call(r.method);
                    }
                }
            }
            StartNew();
            foreach (MonoBehaviour b in Running()) if (Live(b)) b.Call("LateUpdate");
            foreach (Object o in destroyQueue.ToList())
            {
                GameObject g = o as GameObject;
                if (g != null)
                {
                    g.transform.SetParent(null);
                    roots.Remove(g);
                    Forget(g);
                }
                else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
            }
            destroyQueue.Clear();
            Input.Release();
            inFrame = false;
            if (pendingAsync != null)
            {
                if (pendingAsync.progress >= 0.9f)
                {
                    pending = asyncName;
                    pendingAsync.progress = 1;
                    pendingAsync.isDone = true;
                    pendingAsync = null;
                }
                else pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
            }
            if (pending != null) Load();
        }
    }
}
