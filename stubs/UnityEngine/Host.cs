// Stand-in for Unity, written from the scripts' calls: scene loading, the plain scene and prefab
// format, and the player loop. Host is for the host program only: it starts a scene, runs one
// frame, presses and releases a mouse button and clicks a button by its path.
//
// The plain format, one object a line: its path under the root ("." for the root itself; in a
// scene, the first name is a root), a "!" after the path if it starts inactive, then two spaces
// or more and its components. "Button(Type.method arg; ...)" names its click handlers,
// "Animator(event 1.5 event)" its animation events, "Image(0)" its fill, and a "!" after a
// component's name starts it disabled (a button: not interactable). Lines starting with "#" are
// comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The old scene's objects go, and the named scene's come, at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.next = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.pending = new AsyncOperation { scene = sceneName };
    }
}

namespace UnityEngine
{
    /// <summary>Loaded in the background; the scene switches once activation is allowed.</summary>
    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public static class Host
    {
        internal class Coroutine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal string name;
            internal double wake;
        }

        public const double step = 0.02;
        internal const double epsilon = 1e-6;
        /// <summary>The project's folder, the one that holds Assets/Resources.</summary>
        public static readonly string root = FindRoot();
        private static string scenes;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static int frame;
        internal static readonly int[] down = { -1, -1, -1 }, up = { -1, -1, -1 };
        internal static string next;
        internal static AsyncOperation pending;

        internal static double now => frame * step;
        public static string scene { get; private set; }
        public static IEnumerable<Transform> Roots => roots.ToList();

        private static string FindRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
                    return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Keeps PlayerPrefs in prefsFile and loads the scene sceneFolder/sceneName.scene.</summary>
        public static void Start(string sceneFolder, string sceneName, string prefsFile)
        {
            scenes = sceneFolder;
            PlayerPrefs.Load(prefsFile);
            Load(sceneName);
        }

        private static void Load(string sceneName)
        {
            foreach (Transform r in roots.ToList())
                Kill(r);
            roots.Clear();
            next = null;
            pending = null;
            scene = sceneName;
            foreach (Transform t in Read(Path.Combine(scenes, sceneName + ".scene"), sceneName).transform)
                t.SetParent(null, false);
            foreach (Transform r in roots.ToList())
                Wake(r);
        }

        private static void Kill(Transform t)
        {
            t.gameObject.dead = true;
            foreach (Transform c in t.children)
                Kill(c);
        }

        internal static void Wake(Transform t)
        {
            foreach (MonoBehaviour b in t.All().Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.gameObject.components.OfType<MonoBehaviour>()).ToList())
                if (!b.awoke)
                {
                    b.awoke = true;
                    Call(b, "Awake");
                }
        }

        /// <summary>Reads a scene or prefab in the plain format; its objects hang under the returned one.</summary>
        internal static GameObject Read(string file, string name)
        {
            GameObject top = new GameObject(name);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                Match row = Regex.Match(line, @"^(.+?)(?:\s{2,}|\t|$)(.*)$");
                string path = row.Groups[1].Value;
                GameObject go = top;
                foreach (string part in path.TrimEnd('!').Split('/').Where(p => p != "."))
                {
                    Transform child = go.transform.Find(part);
                    if (child == null)
                    {
                        child = new GameObject(part).transform;
                        child.SetParent(go.transform, false);
                    }
                    go = child.gameObject;
                }
                go.activeSelf = !path.EndsWith("!");
                foreach (Match m in Regex.Matches(row.Groups[2].Value, @"(\w+)(!?)(?:\(([^)]*)\))?"))
                {
                    string type = m.Groups[1].Value, args = m.Groups[3].Value;
                    Type t = new[] { "UnityEngine.", "UnityEngine.UI." }.Select(ns => Type.GetType(ns + type)).FirstOrDefault(x => x != null)
                        ?? Type.GetType(type + ", Assembly-CSharp") ?? throw new Exception(file + ": no component " + type);
                    Behaviour c = (Behaviour)Activator.CreateInstance(t);
                    c.enabled = m.Groups[2].Value == "";
                    if (c is Button button)
                    {
                        button.interactable = c.enabled;
                        c.enabled = true;
                        button.onClick.calls = args.Split(';').Select(s => s.Trim()).Where(s => s != "").ToList();
                    }
                    if (c is Image image && args != "")
                        image.fillAmount = float.Parse(args, System.Globalization.CultureInfo.InvariantCulture);
                    if (c is Animator animator)
                        animator.events = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    go.Attach(c);
                }
            }
            return top;
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Log(() => m.Invoke(b, null));
        }

        private static void Log(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Console.Error.WriteLine((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
            }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            bool more = false;
            Log(() => more = co.routine.MoveNext());
            co.wake = now + (co.routine.Current is WaitForSeconds w ? w.seconds : step / 2);
            return more;
        }

        private static bool Alive(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake, Start, Update, coroutines, invokes, animation events, then the end of
        /// the frame: destroyed objects go and a requested scene comes.</summary>
        public static void Frame()
        {
            foreach (Transform r in roots.ToList())
                Wake(r);
            List<GameObject> objects = roots.ToList().SelectMany(r => r.All()).Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
            List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (Alive(b)) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (co.owner.gameObject.dead) coroutines.Remove(co);
                else if (now >= co.wake - epsilon && !Step(co)) coroutines.Remove(co);
            foreach (var inv in invokes.ToList())
                if (inv.owner.gameObject.dead) invokes.Remove(inv);
                else if (now >= inv.due - epsilon)
                {
                    invokes.Remove(inv);
                    Call(inv.owner, inv.method);
                }
            foreach (Animator a in objects.SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (a.enabled && a.gameObject.activeInHierarchy) a.Play();
            foreach (GameObject g in destroyed.ToList())
            {
                g.transform.SetParent(null, false);
                roots.Remove(g.transform);
                Kill(g.transform);
            }
            destroyed.Clear();
            if (pending != null && pending.allowSceneActivation) next = pending.scene;
            if (next != null) Load(next);
            frame++;
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(double seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
                Frame();
        }

        /// <summary>A press on the screen, seen on the next frame; it clears the selected button.</summary>
        public static void Press(int button)
        {
            EventSystem.current.selected = null;
            down[button] = frame;
        }

        public static void Release(int button) => up[button] = frame;

        /// <summary>Clicks the button at path, if it is active and interactable; else says why not.</summary>
        public static string Click(string path)
        {
            string[] parts = path.Split('/', 2);
            Transform r = roots.FirstOrDefault(t => t.name == parts[0]);
            Transform t = r == null || parts.Length == 1 ? r : r.Find(parts[1]);
            Button button = t?.GetComponent<Button>();
            if (t == null) return "no object at " + path;
            if (button == null) return path + " is not a button";
            if (!t.gameObject.activeInHierarchy) return path + " is inactive";
            if (!button.interactable) return path + " is not interactable";
            EventSystem.current.selected = t.gameObject;
            Log(button.onClick.Invoke);
            return null;
        }
    }
}
