// Stand-in for the Unity engine: the player loop, and the host-facing part with which example/ and the
// tests play Unity's part (scenes by name, input, frames, a fresh start).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<(double due, MonoBehaviour owner, Action action)> timers = new List<(double, MonoBehaviour, Action)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static bool building;
        internal static string pendingScene;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // The keys held and the mouse movement, from the next frame on.
        public static void SetInput(IEnumerable<KeyCode> keys, float mouseX = 0, float mouseY = 0)
        {
            Input.held = new HashSet<KeyCode>(keys);
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
        }

        // Destroys every root object not kept by DontDestroyOnLoad, runs the scene's builder, then Awake.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: no builder is registered under that name.");
                return;
            }
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Kill(o);
            }
            SceneName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList())
            {
                Awaken(o);
            }
        }

        // One frame: Start, Update, physics, due coroutines and invokes, then destroys and a scene load.
        public static void Frame(float deltaTime = 1 / 60f)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Time.time = (float)now;
            List<MonoBehaviour> fresh;
            while ((fresh = Scripts().Where(s => !s.started && s.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour s in fresh)
                {
                    s.started = true;
                    Send(s, "Start");
                }
            }
            foreach (MonoBehaviour s in Scripts().Where(s => s.started).ToList())
            {
                if (s.enabled && s.gameObject.activeInHierarchy)
                {
                    Send(s, "Update");
                }
            }
            // Physics steps once per frame, after Update, by the frame's delta time. Unity instead
            // runs FixedUpdate and its physics step before Update, on a fixed timestep.
            Physics.Step(deltaTime);
            var due = timers.FindAll(t => Due(t.due));
            timers.RemoveAll(t => Due(t.due));
            // Only destroyed owners are skipped, so coroutines and invokes of a deactivated object
            // still run here. Unity stops coroutines when their object is deactivated.
            foreach (var t in due.Where(t => t.owner != null))
            {
                t.action();
            }
            foreach (var d in destroyQueue.FindAll(d => Due(d.due)))
            {
                destroyQueue.Remove(d);
                Kill((GameObject)d.obj);
            }
            Input.heldLastFrame = new HashSet<KeyCode>(Input.held);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // Starts afresh: no objects, time 0, no input.
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            destroyQueue.Clear();
            timers.Clear();
            Physics.Reset();
            now = 0;
            Time.time = Time.deltaTime = 0;
            pendingScene = SceneName = null;
            QuitRequested = false;
            Cursor.lockState = CursorLockMode.None;
            SetInput(new KeyCode[0]);
            Input.heldLastFrame.Clear();
        }

        static bool Due(double time) => time <= now + 1e-6;

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken);

        internal static void Awaken(GameObject o)
        {
            foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                s.awoken = true;
                Send(s, "Awake");
            }
            foreach (Transform child in o.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Awaken(child.gameObject);
                }
            }
        }

        static void Kill(GameObject o)
        {
            // No OnDisable or OnDestroy message is sent here, unlike Unity, which sends them when
            // a script is destroyed.
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            foreach (Transform child in o.transform)
            {
                Kill(child.gameObject);
            }
            o.transform.Attach(null);
        }

        // Messages are found by name, private ones too; only the most derived declaration runs. An
        // exception is printed, as Unity's console shows it, and the frame goes on.
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            if (!messages.TryGetValue((script.GetType(), message), out MethodInfo method))
            {
                for (Type t = script.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                messages[(script.GetType(), message)] = method;
            }
            if (method == null || method.GetParameters().Length != args.Length)
            {
                return;
            }
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 1e-5;
            timers.Add((now + wait, owner, () => Step(owner, routine)));
        }

        static void Report(Exception e) =>
            Debug.Log(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace?.Split('\n')[0].TrimEnd());
    }
}
