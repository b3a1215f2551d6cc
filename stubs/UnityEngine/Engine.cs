// Stand-in for the Unity engine's player loop and services: the frame loop, scene loading by
// index, Invoke and Destroy timers, SendMessage, PlayerPrefs in a file, Input set by the host,
// Application and Screen. The host (example/ or a test) registers scene builders and steps
// frames. Written from the scripts' calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static int? pendingScene;
        public static int sceneIndex { get; private set; } = -1;
        public static int frameCount { get; private set; }

        public static void RegisterScene(int index, Action build) => builders[index] = build;

        // Forgets every object, timer and input, then builds the given scene.
        public static void Start(int scene)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); invokes.Clear(); destroys.Clear();
            Time.time = 0; frameCount = 0;
            Input.Reset();
            Physics.Reset();
            Load(scene);
        }

        // A prefab: kept out of the scene, used only as Instantiate's original.
        public static void MarkAsset(GameObject go) => go.isAsset = true;

        internal static bool Live(GameObject g) => !g.destroyed && !g.transform.root.gameObject.isAsset;
        internal static IEnumerable<GameObject> Scene => objects.ToArray().Where(Live);

        // Starts the scene's scripts that have not started yet: Unity does so before their first
        // Update, and before any input event reaches them.
        public static void StartNew()
        {
            var behaviours = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>
        /// Each frame calls only Start, Update, timed Invoke methods and LateUpdate, then runs the
        /// delayed Destroys; Awake, OnEnable, FixedUpdate and the other Unity messages are never
        /// called here, whereas Unity calls them.
        /// </summary>
        public static void Step()
        {
            Input.BeginFrame();
            StartNew();
            Physics.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in Running()) Call(b, "Update");
            foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            foreach (MonoBehaviour b in Running()) Call(b, "LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            frameCount++;
            Time.time += Time.deltaTime;
            if (pendingScene is int next)
            {
                pendingScene = null;
                foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToList()) DestroyNow(g);
                invokes.RemoveAll(i => i.target.destroyed);
                destroys.Clear();
                Load(next);
            }
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

        static IEnumerable<MonoBehaviour> Running() => Scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started && b.enabled && !b.destroyed).ToList();

        static void Load(int scene)
        {
            sceneIndex = scene;
            builders[scene]();
        }

        internal static void LoadScene(int scene) => pendingScene = scene;

        static MethodInfo Find(Type t, string method, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }

        static void Call(MonoBehaviour b, string method) { MethodInfo m = Find(b.GetType(), method, 0); if (m != null) Run(b, m, null); }

        // Like Unity, an exception a script throws is logged and the loop goes on.
        static void Run(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                string text = $"{b.GetType().Name}.{m.Name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}";
                string at = e.InnerException.StackTrace?.Split('\n')[0].Trim();
                Console.Error.WriteLine("Exception in " + text + " " + at);
            }
        }

        internal static void Send(GameObject go, string method, object value, bool requireReceiver)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Find(b.GetType(), method, 1);
                if (m != null)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    object arg = value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p);
                    Run(b, m, new[] { arg });
                }
                else if ((m = Find(b.GetType(), method, 0)) != null) Run(b, m, null);
                received |= m != null;
            }
            if (!received && requireReceiver) Console.Error.WriteLine($"SendMessage {method} has no receiver on {go.name}!");
        }

        internal static void ScheduleInvoke(MonoBehaviour b, string method, float seconds) => invokes.Add((b, method, Time.time + seconds));
        internal static void ScheduleDestroy(Object o, float seconds) => destroys.Add((o, Time.time + seconds));

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Copies a whole hierarchy with its components and field values; references that point
        // inside the original hierarchy are pointed at the copy.
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag; go.layer = src.layer; go.SetActive(src.activeSelf);
            Transform t = go.transform, s = src.transform;
            t.parent = parent;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (s is RectTransform rs) ((RectTransform)t).sizeDelta = rs.sizeDelta;
            map[src] = go; map[s] = t;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                // The copy is shallow: fields holding lists or arrays other than Object arrays
                // stay shared between the original and the clone, whereas Unity's Instantiate
                // gives the clone its own copies of serialized fields.
                Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                if (clone is MonoBehaviour mb) mb.started = false;
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in s.children.ToList()) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only stored here; every frame still advances Time.time by the fixed 1/60 of
        /// Time.deltaTime, unlike Unity, which paces frames to this rate.
        /// </summary>
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Always false in this stub; Unity reports whether its splash screen is showing.
        /// </summary>
        public static bool isShowingSplashScreen => false;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and 96 dpi in this stub; Unity reports the actual screen.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static float dpi => 96;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live in a tab-separated text file, at the path in the PLAYERPREFS environment
        /// variable or else under the local application data folder, not in Unity's per-platform
        /// store.
        /// </summary>
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ??
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "poolgame", "playerprefs.txt");
        static Dictionary<string, string> values;

        // The file the values live in; setting it reads that file.
        public static string Path { get => path; set { path = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, string typed)
        {
            Values[key] = typed;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }
        static string Get(string key, char type) =>
            Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key) => Get(key, 'i') is string v ? int.Parse(v) : 0;
        public static float GetFloat(string key) => Get(key, 'f') is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : 0;
        public static string GetString(string key) => Get(key, 's') ?? "";
    }

    public enum KeyCode { Escape, Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, W, A, S, D, Q, E }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    // Keys, buttons and mouse buttons share one set of names, matched without case ("space",
    // "1" for Alpha1, "abutt", "mouse1"); down and up hold for one frame.
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly List<(int wait, string name, bool press)> queue = new List<(int, string, bool)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> nextTouches = new List<Touch>();
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; private set; } = new Touch[0];

        static string Name(string n) => n.ToLowerInvariant();
        static string Name(KeyCode k) => Name(k.ToString().Replace("Alpha", ""));

        public static void Press(string name) { queue.Add((0, Name(name), true)); queue.Add((1, Name(name), false)); }
        public static void Hold(string name) => queue.Add((0, Name(name), true));
        public static void Release(string name) => queue.Add((0, Name(name), false));
        public static void SetAxis(string name, float value) => axes[Name(name)] = value;
        public static void AddTouch(Touch t) => nextTouches.Add(t);

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queue.Clear(); axes.Clear(); nextTouches.Clear(); touches = new Touch[0]; acceleration = Vector3.zero; }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < queue.Count; i++)
            {
                var (wait, name, press) = queue[i];
                if (wait > 0) { queue[i] = (wait - 1, name, press); continue; }
                if (press) { down.Add(name); held.Add(name); }
                else if (held.Remove(name)) up.Add(name);
                queue.RemoveAt(i--);
            }
            touches = nextTouches.ToArray();
            nextTouches.Clear();
        }

        public static bool GetKey(KeyCode k) => held.Contains(Name(k));
        public static bool GetKeyDown(KeyCode k) => down.Contains(Name(k));
        public static bool GetKeyDown(string k) => down.Contains(Name(k));
        /// <summary>
        /// An unknown button or axis name gives false or 0 here; Unity throws an ArgumentException
        /// for names not set up in its input settings.
        /// </summary>
        public static bool GetButton(string b) => held.Contains(Name(b));
        public static bool GetButtonDown(string b) => down.Contains(Name(b));
        public static bool GetButtonUp(string b) => up.Contains(Name(b));
        public static bool GetMouseButton(int b) => held.Contains("mouse" + b);
        /// <summary>
        /// The host's value comes back exactly as set, with none of the smoothing Unity applies to
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(Name(name), out float v) ? v : 0;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// LoadScene ignores its mode, so Additive also replaces the scene, unlike Unity, which then
    /// keeps the scenes already loaded.
    /// </summary>
    public static class SceneManager
    {
        // The scene is replaced at the end of the current frame.
        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(index);
    }
}
