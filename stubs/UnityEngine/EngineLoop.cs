// Stand-in for the Unity engine (not the engine itself): the frame loop that the host runs, time,
// input, logging, the cursor and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Each frame is exactly this long (times Time.timeScale), unlike Unity, where the frame
        /// time varies.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        private static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>(), started = new HashSet<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static double s_Time;
        public static int frameCount;

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.activeInHierarchy).ToList();

        private static List<Behaviour> Behaviours() =>
            SceneObjects().SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        // Clears everything, for a new game in the same process.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) DestroyTree(g);
            objects.Clear(); toDestroy.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear();
            s_Time = 0; frameCount = 0;
            Time.time = 0; Time.timeScale = 1;
            Input.SetFrame(new string[0], new Dictionary<string, float>());
            SceneManager.Reset();
            Physics.Reset();
            Application.quitRequested = false;
        }

        // One frame of FrameTime game time, scaled by Time.timeScale.
        public static void RunFrame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            s_Time += Time.deltaTime;
            Time.time = (float)s_Time;
            Gizmos.Clear();

            // Awake waits for the next frame here, unlike Unity, which calls it during Instantiate
            // or AddComponent.
            foreach (var b in Behaviours().Where(b => awoken.Add(b))) Send(b, "Awake");
            foreach (var b in Behaviours().Where(b => b.enabled && awoken.Contains(b) && !b.Dead && started.Add(b))) Send(b, "Start");
            // FixedUpdate runs once a frame here, unlike Unity, which runs it as often as the
            // fixed step needs.
            Run("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Run("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (frameCount >= c.resumeFrame && s_Time >= c.resumeAt - 1e-6) Advance(c);
            }
            Run("LateUpdate");
            Camera main = Camera.main;
            if (main)
            {
                // These are empty placeholder textures: nothing is rendered, unlike Unity.
                var source = new RenderTexture { name = "source" };
                var destination = new RenderTexture { name = "destination" };
                foreach (var b in main.gameObject.components.OfType<Behaviour>().Where(b => b.enabled && started.Contains(b)).ToList())
                    Send(b, "OnRenderImage", source, destination);
            }
            // Sent every frame here, while Unity sends OnDrawGizmos only in the Editor.
            foreach (var b in Behaviours()) Send(b, "OnDrawGizmos");

            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            SceneManager.ApplyPendingLoad();
        }

        private static void Run(string message)
        {
            foreach (var b in Behaviours())
                if (b.enabled && !b.Dead && b.gameObject.activeInHierarchy && started.Contains(b)) Send(b, message);
        }

        // Calls a message by name whatever its access; a script's exception is printed and the frame goes on.
        internal static void Send(Behaviour target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void SendToObject(GameObject target, string message, object arg)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }

        private static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine($"{e.GetType().Name}: {e.Message}" + (at == null ? "" : " (" + at + ")"));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
                c.resumeFrame = frameCount + 1;
                c.resumeAt = c.routine.Current is WaitForSeconds w ? s_Time + w.seconds : 0;
            }
            catch (Exception e) { coroutines.Remove(c); LogException(e); }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent, unlike Unity.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.parent = null;
                DestroyTree(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        private static void DestroyTree(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.transform.children.ToList()) DestroyTree(child.gameObject);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        /// <summary>
        /// Fixed here, while Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime => EngineLoop.FrameTime;
    }

    // The host sets which buttons are held and the axes' values for each frame.
    public static class Input
    {
        private static HashSet<string> s_Held = new HashSet<string>(), s_Previous = new HashSet<string>();
        private static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static void SetFrame(IEnumerable<string> buttons, Dictionary<string, float> axes)
        {
            s_Previous = s_Held;
            s_Held = new HashSet<string>(buttons);
            s_Axes = axes;
        }

        /// <summary>
        /// An unknown button gives false here, while Unity throws for one that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) => s_Held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => s_Held.Contains(buttonName) && !s_Previous.Contains(buttonName);
        /// <summary>
        /// There is no smoothing, and an unknown axis gives 0, while Unity smooths keyboard axes
        /// and throws for unknown ones.
        /// </summary>
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Nothing is drawn, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        // Stand-in only: set by Quit, the host then ends the program.
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string s_Active = "", s_Pending;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = s_Active };

        // Takes effect at the end of the frame; nothing is destroyed, the host shows what the scene holds.
        public static void LoadScene(string sceneName) => s_Pending = sceneName;

        internal static void ApplyPendingLoad()
        {
            if (s_Pending == null) return;
            s_Active = s_Pending;
            s_Pending = null;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { s_Active = ""; s_Pending = null; sceneLoaded = null; }
    }
}
