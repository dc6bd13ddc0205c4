// Stand-in for the Unity engine: the frame loop, scenes, time and input.
// Host is the handle of the program that plays Unity's part (the example, the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine)> waiting = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static event Action Tick;
        static int building;

        /// <summary>The live root objects of the scene, in order.</summary>
        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>Registers the builder that creates the objects of a scene when it loads.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Runs build as a scene load does: every Awake runs after all objects and fields are set.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            foreach (var b in behaviours.ToList()) if (b.gameObject.activeInHierarchy) Awake(b);
        }

        /// <summary>Takes an object out of the scene: a prefab, which Instantiate clones.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Presses a key for the next frame (Input.GetKeyDown).</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Runs frames of the given length: Time moves, then Starts, Updates, coroutines, due Invokes and tweens run.</summary>
        public static void RunFrames(int count, float seconds)
        {
            for (int f = 0; f < count; f++)
            {
                Time.deltaTime = seconds * Time.timeScale;
                Time.time += Time.deltaTime;
                keysDown.UnionWith(pressed);
                pressed.Clear();
                var live = behaviours.ToList();
                foreach (var b in live)
                    if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
                foreach (var b in live)
                    if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
                var resumed = waiting;
                waiting = new List<(MonoBehaviour, IEnumerator)>();
                foreach (var (owner, routine) in resumed)
                    if (owner.gameObject.activeInHierarchy) Step(owner, routine);
                foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
                {
                    invokes.Remove(due);
                    if (due.owner) Call(due.owner, due.method);
                }
                Tick?.Invoke();
                keysDown.Clear();
            }
        }

        /// <summary>Calls a message such as OnApplicationPause on every live behaviour, as Unity does.</summary>
        public static void Broadcast(string method, params object[] args)
        {
            foreach (var b in behaviours.ToList()) Call(b, method, args);
        }

        /// <summary>Forgets every object, scene, pref and time, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) r.DestroyTree();
            behaviours.Clear(); invokes.Clear(); waiting.Clear(); scenes.Clear(); pressed.Clear();
            Tick = null;
            PlayerPrefs.DeleteAll();
            Time.time = 0f; Time.timeScale = 1f;
            Application.loadedLevelName = string.Empty;
        }

        internal static void LoadScene(string name)
        {
            Application.loadedLevelName = name;
            foreach (var r in roots.Where(r => !r.persistent).ToList()) r.DestroyTree();
            if (scenes.TryGetValue(name, out var build)) Build(build);
            else Debug.Log("Scene '" + name + "' couldn't be loaded");
        }

        internal static void Awaken(GameObject go)
        {
            if (building > 0) return;
            foreach (var b in go.Descendants().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken || !b) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Disable(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(() => routine.MoveNext())) waiting.Add((owner, routine));
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (!b) return;
            MethodInfo m = null;
            for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
                    args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            Guard(() =>
            {
                if (m.Invoke(b, args) is IEnumerator routine) Step(b, routine);
                return false;
            });
        }

        // Unity logs an exception thrown by a script and goes on with the frame.
        static bool Guard(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                Debug.Log(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
                return false;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        public static float deltaTime;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
    }
}
