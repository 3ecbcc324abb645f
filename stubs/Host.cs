// Stand-in for the Unity engine's host: the frame loop, time, input, scenes, player prefs, the
// application and the log. The host program (a test or the example) sets the keys and mouse of a
// frame, then runs it. Leaves out real devices, the player loop's other phases and async loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> pending = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            float wait;

            /// <summary>Moves the routine on when its wait is over; false once it has ended.</summary>
            public bool Step()
            {
                if ((wait -= Time.deltaTime) > 0) return true;
                if (!body.MoveNext()) return false;
                wait = body.Current is WaitForSeconds w ? w.seconds : 0;
                return true;
            }
        }

        /// <summary>Finds a message method by name, private ones and those of base classes included.</summary>
        internal static MethodInfo Method(Type type, string name, bool withParameter)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= (withParameter ? 1 : 0));
            return methods[(type, name)] = found;
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>The scripts as the phase begins; each is checked again as its turn comes.</summary>
        static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>Runs frames: Start for new scripts, FixedUpdate (not while time is frozen), Update,
        /// coroutines, then the destroys asked for during the frame.</summary>
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                Graphics.drawn.Clear();
                foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
                    if (Live(b)) { b.started = true; b.Call("Start"); }
                if (Time.timeScale > 0)
                    foreach (MonoBehaviour b in Scripts().Where(b => b.started))
                        if (Live(b)) b.Call("FixedUpdate");
                foreach (MonoBehaviour b in Scripts().Where(b => b.started))
                    if (Live(b)) b.Call("Update");
                foreach (Routine r in routines.ToArray())
                    if (!Live(r.owner) || !r.Step()) routines.Remove(r);
                foreach (GameObject o in pending.ToArray()) DestroyNow(o);
                pending.Clear();
                Input.EndFrame();
            }
        }

        internal static void DestroyNow(GameObject o)
        {
            if (o.destroyed) return;
            if (o.activeInHierarchy) o.Activate(false);
            o.destroyed = true;
            foreach (Transform child in o.transform.children.ToArray()) DestroyNow(child.gameObject);
            o.transform.SetParent(null);
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
        }

        /// <summary>Starts from an empty scene: every object gone, time running, no input.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) DestroyNow(o);
            pending.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Input.Reset();
            SceneManagement.SceneManager.Reset();
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { A, C, D, E, Q, S, W, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0, Mouse1 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        /// <summary>Host side: holds or releases a key or mouse button; a press counts as down for one frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        internal static void EndFrame() => down.Clear();
        internal static void Reset() { held.Clear(); down.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && down.Contains(key);
        public static bool GetButtonDown(string button) => down.Contains(button == "Fire1" ? KeyCode.Mouse0 : KeyCode.Mouse1);
        public static bool anyKeyDown => down.Count > 0;

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) ? (float)v : 0;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) ? (int)v : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then lets the host build the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject o in Host.objects.Where(o => o.transform.parent is null && !o.kept).ToArray()) Host.DestroyNow(o);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset() { active = default; sceneLoaded = null; }
    }
}
