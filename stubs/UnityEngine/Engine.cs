// Stand-in for the Unity engine: the frame loop, scenes, time, saved prefs and the application's services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part that the host runs: scenes registered by name, and fixed frames of 1/60 s.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        internal static AsyncOperation loading;
        internal static bool building;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float at;
        }
        //-------------------------------------------------------
        // Destroys every object and starts the clock again, as a new start of the game.
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToList()) obj.Kill();
            doomed.Clear();
            routines.Clear();
            contacts.Clear();
            loading = null;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
        }
        //-------------------------------------------------------
        // The old scene's objects go, the new one is built, then woken once it is whole.
        internal static void Load(string name)
        {
            foreach (GameObject obj in objects.ToList()) obj.Kill();
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null).ToList()) obj.Refresh();
        }
        //-------------------------------------------------------
        public static void Frame()
        {
            frame++;
            // Every frame lasts 1/60 s times timeScale here. In Unity, deltaTime follows the real
            // time each frame took.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Touch();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.live && b.started) b.Send("Update");
            }
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            foreach (Routine r in routines.Where(r => r.frame < frame && r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                Resume(r);
            }
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                d.obj.Kill();
            }
            if (loading == null) return;
            loading.progress = Math.Min(1f, loading.progress + 1f / 120);
            if (loading.progress >= 1f)
            {
                Load(loading.scene);
                loading.isDone = true;
                loading = null;
            }
        }
        //-------------------------------------------------------
        internal static void Resume(Routine r)
        {
            if (!r.steps.MoveNext()) return;
            r.frame = frame;
            r.at = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
            routines.Add(r);
        }
        //-------------------------------------------------------
        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.behaviours).ToList();
        }
        //-------------------------------------------------------
        // Enabled colliders of active objects are spheres; a pair that starts to overlap tells both objects once.
        static void Touch()
        {
            List<Collider> colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Here, contacts need no Rigidbody and only OnTriggerEnter is sent. Unity
                    // sends trigger messages only when one of the pair has a Rigidbody, and it
                    // also sends OnTriggerStay and OnTriggerExit.
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) entered.Add((a, b));
                }
            }
            contacts = now;
            foreach ((Collider a, Collider b) in entered)
            {
                foreach (MonoBehaviour m in a.gameObject.behaviours) m.Send("OnTriggerEnter", b);
                foreach (MonoBehaviour m in b.gameObject.behaviours) m.Send("OnTriggerEnter", a);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static event Action quitting;
        //-------------------------------------------------------
        public static void Quit()
        {
            // Only the quitting event is raised here, and the process goes on. In a built Unity
            // player, Quit also ends the application.
            quitting?.Invoke();
        }
        //-------------------------------------------------------
        public static void OpenURL(string url)
        {
            // Prints the link here instead of opening it, as Unity does.
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    /// <summary>
    /// Kept in the file that UNITY_PLAYERPREFS names (PlayerPrefs.txt by default), read at every call,
    /// so that a restart finds what was saved.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; }
        }
        //-------------------------------------------------------
        static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }
        //-------------------------------------------------------
        static void Write(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
        //-------------------------------------------------------
        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }
        //-------------------------------------------------------
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }
        //-------------------------------------------------------
        public static string GetString(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "";
        }
        //-------------------------------------------------------
        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString());
        }
        //-------------------------------------------------------
        public static void SetString(string key, string value)
        {
            Write(key, value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // The scene is replaced at once here. Unity finishes a LoadScene call in the next
            // frame.
            Engine.Load(sceneName);
        }
        //-------------------------------------------------------
        // The progress rises over two seconds of frames, then the scene is loaded.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.loading = new AsyncOperation { scene = sceneName };
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            // Only prints the name here. Unity Analytics sends the event to its service.
            Console.WriteLine("Analytics.CustomEvent: " + customEventName);
        }
    }
}
