// Not a Unity type: the stand-in's own frame loop, which the player drives in Unity's place.
// It keeps the scene's objects, runs Start, Update, coroutines and OnGUI each frame, loads the
// scenes that the player registers, and prints what happens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int lastFrame = -1;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        internal static string levelToLoad;
        internal static bool quitAsked;

        /// <summary>True once the app has closed.</summary>
        public static bool Closed { get; private set; }
        public static IEnumerable<GameObject> Objects => objects;

        public static void Print(string line) => Console.WriteLine(line);

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Empties the scene, as a fresh start of the app.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            levelToLoad = null;
            quitAsked = Closed = false;
        }

        public static GameObject Prefab(string name) => new GameObject(name, false, false);

        public static void Load(string scene)
        {
            foreach (var go in objects.Where(go => !go.keep).ToArray()) Object.Destroy(go);
            scenes[scene]();
            Print("scene " + scene + " loaded");
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var go in objects.ToArray())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && b.enabled && go.activeInHierarchy) yield return b;
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (var b in Live())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
                // As Unity does, each behaviour hears once, as it starts, that the app is running.
                Call(b, "OnApplicationPause", false);
            }
            foreach (var b in Live()) if (b.started) Call(b, "Update");
            foreach (var r in routines.ToArray()) Step(r);
            routines.RemoveAll(r => r.done);
            foreach (var b in Live()) Call(b, "OnGUI");
            if (quitAsked) Quit();
            if (levelToLoad != null)
            {
                var scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }

        /// <summary>The app leaves (true) or comes back to (false) the screen.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in Live()) Call(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (var b in Live()) Call(b, "OnApplicationQuit");
            Closed = true;
            Print("app closed");
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
                methods[(type, name)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return method;
        }

        // As Unity does, an exception in a script is printed and the frame goes on.
        internal static void Call(Component c, string name, object value = null)
        {
            var method = Find(c.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Print("exception: " + e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines) if (r.owner == owner) r.done = true;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
        static void Step(Routine r)
        {
            if (r.done || r.lastFrame == frame || Time.time < r.resumeAt) return;
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
            {
                r.done = true;
                return;
            }
            r.lastFrame = frame;
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Print("exception: " + e);
                more = false;
            }
            if (!more) r.done = true;
            else r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }
    }
}
