// Stand-in for the UnityEngine runtime (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems), which
// can't be had here. Only the members the game's scripts call: objects, hierarchy and transforms, the
// frame loop (Awake, Start, Update, OnDestroy, coroutines, Invoke, Destroy), scenes, Resources,
// PlayerPrefs, Input and the math types. Rendering, sound, physics and particles keep their values and
// draw or play nothing. Engine is the host's handle on the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static void Destroy(Object obj, float t = 0) { Engine.destroyQueue.Add((obj, Time.time + t)); }
        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isTemplate;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            isTemplate = Engine.buildingTemplate;
            transform = (Transform)Attach(new Transform());
            if (!isTemplate) Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            activeSelf = value;
            // Activation here only runs Awake on scripts that have not woken yet; OnEnable and
            // OnDisable are never called, whereas Unity calls them.
            if (value && !Engine.loading) Engine.Awaken(this);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in transform.children.ToList()) t.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        internal void SetActiveRaw(bool value) { activeSelf = value; }
        internal Component Attach(Component c, bool require = true)
        {
            c.gameObject = this;
            components.Add(c);
            if (require)
                foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(r.type) == null) Attach((Component)Activator.CreateInstance(r.type));
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            if (!Engine.loading && !isTemplate && activeInHierarchy) Engine.Awaken(this);
            return c;
        }
        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

        public static GameObject Find(string name)
        {
            // The whole name must match here, whereas Unity's Find also accepts a path such as
            // "a/b".
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>Calls the named method (public or not) on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine waitFor;
        internal float resumeAt;
        internal int steppedFrame = -1;

        internal void Step()
        {
            steppedFrame = Engine.frame;
            if (!routine.MoveNext()) { done = true; return; }
            waitFor = routine.Current as Coroutine;
            // A yielded WWW or null resumes on the next frame here. Only a nested Coroutine or a
            // WaitForSeconds makes the routine wait longer.
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    /// <summary>Reads a file at once; "jar:file://A!/B" is file B inside folder A. A missing file sets error.</summary>
    public class WWW : YieldInstruction
    {
        public byte[] bytes;
        public string error;
        public WWW(string url)
        {
            // The file is read in the constructor and only local paths are handled. Any other URL
            // sets error, whereas Unity's WWW loads asynchronously and also fetches over the web.
            string path = url.Replace("jar:file://", "").Replace("file://", "").Replace("!/", "/");
            if (File.Exists(path)) bytes = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }
        internal void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? v : parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double h = angle * Math.PI / 360;
            Vector3 n = axis * (1 / axis.magnitude);
            float s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }
        /// <summary>Z, then X, then Y, as Unity turns.</summary>
        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward);
        }
        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 0.99999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object o) { return o is Quaternion q && this == q; }
        public override int GetHashCode() { return 0; }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float d = Dot(a, b);
            if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
            double th = Math.Acos(Math.Min(1, d)), s = Math.Sin(th);
            float wa = s < 1e-5 ? 1 - t : (float)(Math.Sin((1 - t) * th) / s), wb = s < 1e-5 ? t : (float)(Math.Sin(t * th) / s);
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }
        public static Quaternion LookRotation(Vector3 d)
        {
            return Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame advances time by a fixed 0.02 seconds, whatever the wall clock says. Unity
        /// measures the real time between frames.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public enum KeyCode { None, Escape }

    /// <summary>Set by the host: a key or button goes down for one frame and up the frame after.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;

        /// <summary>
        /// A pressed key reads as down for one frame and as up on the next, with no release needed,
        /// unlike Unity, which reports up only when the key is released.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// The button argument is ignored, so every button index shares one flag. Unity keeps the
        /// left, right and middle buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }

        public static void PressKey(KeyCode key) { down.Add(key); }
        public static void Mouse(string state, float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseDown |= state == "down";
            mouseUp |= state == "up";
        }
        internal static void EndFrame()
        {
            up = down;
            down = new HashSet<KeyCode>();
            mouseDown = mouseUp = false;
        }
    }

    public static class Debug
    {
        public static Action<string> logger = Console.WriteLine;
        public static void Log(object message) { logger("" + message); }
    }

    public static class Application
    {
        public static string dataPath = ".";
        public static string persistentDataPath = ".";
        public static string loadedLevelName = "";
        public static int loadedLevel;
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { Engine.pendingLevel = Engine.scenes[index].name; }
        /// <summary>
        /// Only logs the URL; nothing is opened, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Prefabs come from the host's loader, once per path.</summary>
    public static class Resources
    {
        public static Func<string, Object> loader = p => null;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Object o))
            {
                Engine.buildingTemplate = true;
                try { loaded[path] = o = loader(path); } finally { Engine.buildingTemplate = false; }
            }
            return o;
        }
    }

    /// <summary>Kept in a file under persistentDataPath; written at the end of a frame where anything changed.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;
        internal static bool dirty;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Prefs()
        {
            if (prefs != null && loadedFrom == FilePath) return prefs;
            prefs = new Dictionary<string, object>();
            loadedFrom = FilePath;
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    string value = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                    prefs[p[0]] = p[1] == "i" ? int.Parse(value) : p[1] == "f" ? float.Parse(value) : (object)value;
                }
            return prefs;
        }
        internal static void Flush()
        {
            // Changes are written at the end of any frame that made one. Unity writes PlayerPrefs
            // to disk on Save or when the application quits.
            if (!dirty) return;
            dirty = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + ("" + kv.Value).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
        }
        static T Get<T>(string key, T defaultValue) { return Prefs().TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        static void Set(string key, object value) { Prefs()[key] = value; dirty = true; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    /// <summary>A screen of 600 x 1000 pixels, seen head-on: orthographicSize world units from the centre to the top edge.</summary>
    public class Camera : Behaviour
    {
        public const float screenWidth = 600, screenHeight = 1000;
        public float fieldOfView = 60, aspect = 0.6f, orthographicSize = 1;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        /// <summary>
        /// Rotation and the perspective fields are ignored; the point is mapped as if through an
        /// orthographic camera facing +z. Unity uses the camera's full projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / screenHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - screenWidth / 2) * unit, c.y + (p.y - screenHeight / 2) * unit, c.z + p.z);
        }
        /// <summary>
        /// The ray always points along +z from the mapped point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    /// <summary>An upright box of size around the object's position, scaled with it.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // The ray's direction and the object's rotation are ignored here: only the ray's x and
            // y are tested against the box. Unity tests the real collider shape along the ray.
            Vector3 c = transform.position, h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, c.z - h.z) };
            return Math.Abs(ray.origin.x - c.x) <= Math.Abs(h.x) && Math.Abs(ray.origin.y - c.y) <= Math.Abs(h.y)
                && hit.point.z - ray.origin.z <= maxDistance;
        }
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
    public class Material { public Color color = new Color(1, 1, 1, 1); }
    public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
    public class Light : Behaviour { public float intensity = 1; }
    public class ParticleSystem : Component { public float startSize = 1; }
    public class AudioClip : Object { }
    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, isPlaying;
        public float volume = 1, pitch = 1;
        /// <summary>
        /// Playback never ends by itself here, so isPlaying stays true until Stop, whereas Unity
        /// clears it when a clip that doesn't loop finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    /// <summary>
    /// Draws nothing and returns the text unchanged.
    /// </summary>
    public static class GUI { public static string TextArea(Rect position, string text) { return text; } }

    /// <summary>The player loop that the host drives: scenes, frames and the queues of the scripts.</summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static bool buildingTemplate, loading;
        internal static string pendingLevel;
        internal static int frame;

        internal static List<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
        public static IEnumerable<GameObject> Roots() { return Live().Where(g => g.transform.parent == null); }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in Live()) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            // An unknown scene name gives -1 here and throws when the builder is looked up. Unity
            // logs an error and loads nothing.
            int index = scenes.FindIndex(s => s.name == name);
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            loading = true;
            try { scenes[index].build(); } finally { loading = false; }
            foreach (GameObject g in Roots()) Awaken(g);
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            Func<MonoBehaviour, bool> running = mb => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
            foreach (MonoBehaviour mb in scripts.Where(m => !m.started).ToList())
                if (running(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (MonoBehaviour mb in scripts)
                if (running(mb) && mb.started) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.steppedFrame == frame) continue;
                // A coroutine stops only when its owner is destroyed. Unity also stops a script's
                // coroutines when its GameObject is deactivated.
                if (!co.owner) co.done = true;
                else if ((co.waitFor == null || co.waitFor.done) && Time.time >= co.resumeAt - 1e-4f) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb) Call(inv.mb, inv.method);
            }
            Input.EndFrame();
            foreach (var d in destroyQueue.Where(d => Time.time >= d.at - 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            PlayerPrefs.Flush();
        }

        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy || g.isTemplate) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            foreach (Transform t in g.transform.children.ToList()) Awaken(t.gameObject);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
                foreach (Component c in g.components.ToList()) DestroyNow(c);
                g.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else
            {
                obj.destroyed = true;
                if (obj is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            }
        }

        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Calls a method of a script by name, public or not, as the engine's messages do.</summary>
        public static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    try { return m.Invoke(mb, args); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
            }
            return null;
        }

        /// <summary>Instantiate: copies the tree and the serialized fields (public ones of engine-serializable types),
        /// pointing references inside the tree at the copies, then wakes the copy.</summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name += "(Clone)";
            place?.Invoke(copy.transform);
            Awaken(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool template = buildingTemplate;
            buildingTemplate = false;
            var g = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            buildingTemplate = template;
            g.SetActiveRaw(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()), false);
            foreach (Transform t in source.transform.children) CopyTree(t.gameObject, map).transform.SetParent(g.transform);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Any | BindingFlags.DeclaredOnly))
                    if (f.IsPublic && !f.IsInitOnly && Serializable(f.FieldType))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(Material)
                || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Material mat) return new Material { color = mat.color };
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            return v;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; public Color color = new Color(1, 1, 1, 1); }
    public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}
