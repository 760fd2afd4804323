// Stand-in for the Unity engine (UnityEngine): the player loop the host drives (Engine), and the
// engine services the scripts call: time, input, PlayerPrefs, resources, audio, plain box physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int activeScene = -1;
        internal static int pendingScene = -1;
        static int frame;

        public static Vector3 acceleration;
        public static bool quit;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            var prefab = new GameObject(name) { asset = true, builder = build };
            objects.Remove(prefab);
            return prefab;
        }

        public static GameObject AddPrefab(string path, Func<GameObject> build)
        {
            GameObject prefab = Prefab(path, build);
            resources[path] = prefab;
            return prefab;
        }

        public static void AddAsset(string path, Object asset) => resources[path] = asset;

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key))
            {
                nextDown.Add(key);
            }
            else if (!isDown && held.Remove(key))
            {
                nextUp.Add(key);
            }
        }

        public static List<GameObject> Objects() => objects.Where(o => !o.destroyed).ToList();

        public static void Reset()
        {
            foreach (var o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            resources.Clear();
            held.Clear();
            nextDown.Clear();
            nextUp.Clear();
            touching.Clear();
            activeScene = pendingScene = -1;
            acceleration = Vector3.zero;
            quit = false;
            Time.time = Time.unscaledTime = 0f;
            Time.timeScale = 1f;
        }

        // One frame of 1/60 s: Starts, FixedUpdate, physics, Update, coroutines and invokes, end of frame, scene load.
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s of game time and runs FixedUpdate and physics once,
            // unlike Unity, where deltaTime follows the real frame time and the fixed step runs on
            // its own interval, zero or more times per frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Time.unscaledTime += 1f / 60f;
            (down, nextDown) = (nextDown, down);
            (up, nextUp) = (nextUp, up);
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var mb in Behaviours())
                {
                    if (mb.running && !mb.started)
                    {
                        mb.started = any = true;
                        if (Call(mb, "Start") is IEnumerator routine)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!c.endOfFrame && (c.resumeFrame <= frame && Time.time >= c.resumeTime))
                {
                    Step(c);
                }
            }
            foreach (var i in invokes.Where(i => Time.time >= i.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null)
                {
                    Call(i.owner, i.method);
                }
            }
            foreach (var c in coroutines.Where(c => c.endOfFrame).ToList())
            {
                c.endOfFrame = false;
                Step(c);
            }
            if (pendingScene >= 0)
            {
                LoadPending();
            }
            down.Clear();
            up.Clear();
        }

        static void LoadPending()
        {
            foreach (var root in Objects().Where(o => o.transform.parent == null && !o.keep))
            {
                Destroy(root);
            }
            activeScene = pendingScene;
            pendingScene = -1;
            scenes[activeScene].build();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var mb in Behaviours())
            {
                if (mb.started && mb.running && !mb.destroyed)
                {
                    Call(mb, message);
                }
            }
        }

        internal static object Call(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("exception: " + e.InnerException);
                return null;
            }
        }

        // Awake once the component is first active in the hierarchy, then OnEnable/OnDisable as that changes.
        internal static void UpdateState(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool run = mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed;
            if (run != mb.running)
            {
                mb.running = run;
                Call(mb, run ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var mb in go.transform.GetComponentsInChildren<MonoBehaviour>(true))
            {
                UpdateState(mb);
            }
        }

        /// <summary>
        /// Unlike Unity, which copies the original's components and children, this stub builds a
        /// new object from the prefab's builder, and without one makes an empty object carrying
        /// only the tag.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            GameObject go = prefab.builder != null ? prefab.builder() : new GameObject { tag = prefab.tag };
            go.name = prefab.name + "(Clone)";
            if (position.HasValue)
            {
                go.transform.position = position.Value;
                go.transform.rotation = rotation;
            }
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Destruction happens at once here, while Unity delays Object.Destroy until after the
        /// current update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    Destroy(child.gameObject);
                }
                foreach (var c in go.components.ToList())
                {
                    Destroy(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is MonoBehaviour mb)
            {
                if (mb.running)
                {
                    mb.running = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frame + 1;
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
        }

        // Axis-aligned boxes: pairs on different roots that start, keep or stop overlapping.
        static void Physics()
        {
            // Unlike Unity, box sizes ignore rotation and scale, and pairs report contacts with no
            // Rigidbody on either side, where Unity needs one on at least one of them.
            var colliders = Objects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            var roots = colliders.Select(c => Root(c.transform)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (roots[i] != roots[j] && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                Contact(pair.Item1, pair.Item2, touching.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)))
            {
                if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                {
                    Contact(pair.Item1, pair.Item2, "Exit");
                }
            }
            touching = now;
        }

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.WorldCenter - b.WorldCenter;
            return Mathf.Abs(d.x) * 2f < a.size.x + b.size.x && Mathf.Abs(d.y) * 2f < a.size.y + b.size.y
                && Mathf.Abs(d.z) * 2f < a.size.z + b.size.z;
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                if (phase != "Stay")
                {
                    Send(a, "OnTrigger" + phase, b);
                    Send(b, "OnTrigger" + phase, a);
                }
                return;
            }
            // The contact point is just the midpoint of the two centres, not a surface point as
            // Unity computes.
            Vector3 point = (a.WorldCenter + b.WorldCenter) / 2f;
            Send(a, "OnCollision" + phase, new Collision(b, point));
            Send(b, "OnCollision" + phase, new Collision(a, point));
        }

        static void Send(Collider to, string message, object arg)
        {
            foreach (var mb in to.GetComponents<MonoBehaviour>())
            {
                if (mb.awoken && to.gameObject.activeInHierarchy)
                {
                    Call(mb, message, arg);
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool endOfFrame;
    }

    public class Invocation
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal readonly float time;

        internal Invocation(MonoBehaviour owner, string method, float time)
        {
            this.owner = owner;
            this.method = method;
            this.time = time;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist, numbered in this order from 0, unlike Unity's KeyCode values,
        /// where A is 97.
        /// </summary>
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);

        public static float GetAxis(string axisName)
        {
            // The axis jumps straight to -1, 0 or 1 without Unity's gradual sensitivity and
            // gravity, and any name other than Horizontal reads the W, S and up and down arrow
            // keys.
            bool plus = axisName == "Horizontal" ? GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) : GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow);
            bool minus = axisName == "Horizontal" ? GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) : GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow);
            return (plus ? 1f : 0f) - (minus ? 1f : 0f);
        }

        public static Vector3 acceleration => Engine.acceleration;
    }

    // Kept in a plain file of "key<TAB>value" lines at PlayerPrefs.path.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (File.Exists(file))
                {
                    foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('\t')))
                    {
                        values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                    }
                }
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save or quit.
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
            }
        }
    }

    public static class Application
    {
        public static string identifier { get; set; }
        public static string companyName { get; set; }

        public static void Quit()
        {
            // Only prints and sets Engine.quit, which ends the host loop after the current
            // command.
            Console.WriteLine("quit");
            Engine.quit = true;
        }

        /// <summary>
        /// Prints the URL instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Errors print like plain logs.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>
        /// Finds only assets registered through Engine.AddAsset or AddPrefab, giving null for any
        /// other path.
        /// </summary>
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string property, Color color) => colors[property] = color;

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // The stand-in's speaker: a clip that starts on an unmuted source prints "audio: <clip name>".
    public class AudioSource : Behaviour
    {
        float startedAt;
        bool playing;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public float time;
        public float minDistance;
        public float maxDistance;
        public float dopplerLevel;

        /// <summary>
        /// Judged by unscaled time since Play against the clip length, as no sound is played; a
        /// looping clip stays playing until Stop.
        /// </summary>
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
            Speak(clip);
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip oneShot) => Speak(oneShot);

        void Speak(AudioClip c)
        {
            if (c != null && !mute)
            {
                Console.WriteLine("audio: " + c.name);
            }
        }
    }

    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal Vector3 WorldCenter => transform.TransformPoint(center);
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// velocity is only stored; unlike Unity, nothing moves the object by it.
        /// </summary>
        public Vector3 velocity;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }

        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public GameObject gameObject => collider.gameObject;
    }
}
