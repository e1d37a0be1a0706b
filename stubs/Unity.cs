// Stand-in for the Unity engine, which cannot be had here: only the members this project calls.
// It adds what Unity keeps to itself: Frames runs the frame loop for the host (Awake on AddComponent,
// OnEnable/OnDisable, Start before the first Update, Update, coroutines, OnDestroy), and
// Application.persistentDataPath and the Screen size are settable.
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

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once here, with OnDisable and OnDestroy sent during the call;
        /// Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go) { go.DestroyTree(); }
            else if (o is Component c && c.go != null) { c.go.RemoveComponent(c); }
            else if (o != null) { o.destroyed = true; }
        }

        public static Object Instantiate(Object original) => Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, (Quaternion?)rotation);

        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) { throw new ArgumentException("Instantiate was given a null object."); }
            // Any other object is copied field by field on its own; Unity, given a component,
            // copies that component's whole GameObject and returns the matching component of the
            // copy.
            if (!(original is GameObject source)) { return (Object)original.MemberwiseClone(); }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Private fields are copied too unless marked NonSerialized, and lists or
                        // other plain objects held in fields are shared with the source; Unity
                        // copies only serialized fields and gives the copy its own lists.
                        if (f.IsNotSerialized) { continue; }
                        object value = f.GetValue(pair.Key);
                        if (value is Material m) { value = m.MemberwiseClone(); }
                        else if (value is Object o && map.TryGetValue(o, out Object mapped)) { value = mapped; }
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation.Value; }
            foreach (var b in map.Values.OfType<MonoBehaviour>().ToList()) { b.Wake(); }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name; Unity names the copy's root with "(Clone)" added.
            var go = new GameObject(source.name) { self = source.self };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyLocal(source.transform);
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = go.Attach(c.GetType(), false);
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool self = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(new Transform { go = this });
            if (inScene) { scene.Add(this); }
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) { return; }
            var behaviours = transform.GetComponentsInChildren<MonoBehaviour>(true).Select(b => (b, b.isActiveAndEnabled)).ToList();
            self = value;
            foreach (var (b, was) in behaviours)
            {
                if (b.isActiveAndEnabled != was) { Frames.Send(b, was ? "OnDisable" : "OnEnable"); }
            }
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)Attach(typeof(T), true);

        internal Component Attach(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (wake && c is MonoBehaviour b) { b.Wake(); }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b) { b.Sleep(); }
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            if (destroyed) { return; }
            foreach (Transform child in transform.children.ToList()) { child.gameObject.DestroyTree(); }
            foreach (Component c in components.Skip(1).ToList()) { RemoveComponent(c); }
            transform.SetParent(null, false);
            scene.Remove(this);
            destroyed = transform.destroyed = true;
        }

        /// <summary>Finds an active object by name, or by a path "A/B" below an object named A.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject go in scene.ToList())
            {
                if (go.name != parts[0]) { continue; }
                Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public Renderer renderer => GetComponent<Renderer>();
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() where T : class => GetComponentsInChildren<T>(false);

        internal T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            var found = new List<T>();
            if (includeInactive || go.activeInHierarchy)
            {
                found.AddRange(go.components.OfType<T>());
                foreach (Transform child in transform) { found.AddRange(child.GetComponentsInChildren<T>(includeInactive)); }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) { return; }
                on = value;
                if (this is MonoBehaviour b && go.activeInHierarchy) { Frames.Send(b, value ? "OnEnable" : "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly List<(IEnumerator routine, float wait)> routines = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        internal void Step(IEnumerator routine)
        {
            try
            {
                // Only WaitForSeconds delays a routine, e.g. WaitForSeconds(0.1) resumes on the
                // second 0.05 s frame; anything else yielded resumes on the next frame, whereas
                // Unity waits on other instructions, such as a WWW, until they finish.
                if (routine.MoveNext()) { routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0)); }
            }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal void Wake()
        {
            if (!go.inScene) { return; }
            Frames.live.Add(this);
            // Awake is sent even on an inactive object; Unity holds Awake back until the object is
            // first active.
            Frames.Send(this, "Awake");
            if (isActiveAndEnabled) { Frames.Send(this, "OnEnable"); }
        }

        internal void Sleep()
        {
            if (isActiveAndEnabled) { Frames.Send(this, "OnDisable"); }
            if (Frames.live.Remove(this)) { Frames.Send(this, "OnDestroy"); }
        }
    }

    /// <summary>The host's frame loop: what Unity's player does between frames.</summary>
    public static class Frames
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// deltaTime is the same given value every frame, 0.05 s by default; Unity measures it from
        /// real time.
        /// </summary>
        public static void Run(int count = 1, float deltaTime = 0.05f)
        {
            for (int i = 0; i < count; i++)
            {
                Time.deltaTime = deltaTime;
                foreach (MonoBehaviour b in live.ToList())
                {
                    if (b.destroyed || !b.isActiveAndEnabled) { continue; }
                    if (!b.started) { b.started = true; Send(b, "Start"); }
                    Send(b, "Update");
                }
                foreach (MonoBehaviour b in live.ToList())
                {
                    if (!b.gameObject.activeInHierarchy) { b.routines.Clear(); continue; }
                    var waiting = b.routines.ToList();
                    b.routines.Clear();
                    foreach (var (routine, wait) in waiting)
                    {
                        if (wait - deltaTime > 0.0001f) { b.routines.Add((routine, wait - deltaTime)); }
                        else { b.Step(routine); }
                    }
                }
            }
        }

        /// <summary>Destroys every object in the scene, as loading an empty scene does.</summary>
        public static void Clear()
        {
            foreach (GameObject go in GameObject.scene.ToList()) { if (go.transform.parent == null) { Object.Destroy(go); } }
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            try { method?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        Vector3 euler;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => euler; set { euler = value; localRotation = Quaternion.Euler(value); } }
        public Vector3 position => up == null ? localPosition : up.TransformPoint(localPosition);
        internal Quaternion rotation => up == null ? localRotation : up.rotation * localRotation;
        internal Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public int childCount => children.Count;
        public Transform parent { get => up; set => SetParent(value); }
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => Find(name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) { return null; }
            }
            return t;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            up?.children.Remove(this);
            up = parent;
            up?.children.Add(this);
            if (!worldPositionStays) { return; }
            localPosition = up == null ? pos : up.InverseTransformPoint(pos);
            localRotation = up == null ? rot : Quaternion.Inverse(up.rotation) * rot;
            euler = localRotation.eulerAngles;
            localScale = up == null ? scale : Vector3.Scale(scale, up.lossyScale.Inverse());
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, v);
            return up == null ? p : up.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 p = up == null ? v : up.InverseTransformPoint(v);
            return Vector3.Scale(localScale.Inverse(), Quaternion.Inverse(localRotation) * (p - localPosition));
        }

        internal void CopyLocal(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            euler = t.euler;
            localRotation = t.localRotation;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal Vector3 Inverse() => new Vector3(x == 0 ? 0 : 1 / x, y == 0 ? 0 : 1 / y, z == 0 ? 0 : 1 / z);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        float x, y, z, w;
        Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>Unity turns about z, then x, then y.</summary>
        internal static Quaternion Euler(Vector3 e)
        {
            float h = (float)Math.PI / 360;
            Quaternion qx = new Quaternion((float)Math.Sin(e.x * h), 0, 0, (float)Math.Cos(e.x * h));
            Quaternion qy = new Quaternion(0, (float)Math.Sin(e.y * h), 0, (float)Math.Cos(e.y * h));
            Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(e.z * h), (float)Math.Cos(e.z * h));
            return qy * qx * qz;
        }

        /// <summary>
        /// Angles come out between -180 and 180, with x between -90 and 90; Unity gives each
        /// between 0 and 360, so a turn of -30 reads back as 330 there.
        /// </summary>
        internal Vector3 eulerAngles
        {
            get
            {
                double d = 180 / Math.PI;
                double ex = Math.Asin(Math.Max(-1, Math.Min(1, -2 * (y * z - w * x))));
                double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3((float)(ex * d), (float)(ey * d), (float)(ez * d));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp01(float f) => Math.Max(0, Math.Min(1, f));
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(object message, LogType type)
        {
            Console.Error.WriteLine(type + ": " + message);
            // The stack trace passed on is always null; Unity passes the trace text.
            logMessageReceived?.Invoke(message?.ToString(), null, type);
        }
    }

    public enum LogType { Error, Log }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
    }

    /// <summary>Reads the Resources folder beside the program: .txt text, .png pictures and .prefab
    /// trees, one object a line, indented two spaces a level, as "name" or "name : Component, ...";
    /// "!name" starts inactive, and a line "Component.field = value" one level below an object sets
    /// that field of its component (a Vector3 written "x y z").</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Each call reads the file again and returns a new object; Unity returns the same loaded
        /// asset for the same path.
        /// </summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            switch (file == null ? null : Path.GetExtension(file))
            {
                case ".txt": return new TextAsset { name = path, text = File.ReadAllText(file) };
                case ".png": return new Texture2D { name = Path.GetFileName(path) };
                case ".prefab": return LoadPrefab(File.ReadAllLines(file));
                default: return null;
            }
        }

        static GameObject LoadPrefab(string[] lines)
        {
            var stack = new List<Transform>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                if (line.Contains('=')) { SetField(stack[depth - 1].gameObject, line.Split('=')); continue; }
                string[] parts = line.Trim().Split(':');
                var go = new GameObject(parts[0].Trim().TrimStart('!'), false) { self = !parts[0].Trim().StartsWith("!") };
                foreach (string type in parts.Skip(1).SelectMany(p => p.Split(',')))
                {
                    Assembly stubs = typeof(Resources).Assembly;
                    go.Attach(stubs.GetType(type.Trim()) ?? stubs.GetType("UnityEngine." + type.Trim()), false);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth > 0) { go.transform.SetParent(stack[depth - 1], false); }
                stack.Add(go.transform);
            }
            return stack[0].gameObject;
        }

        static void SetField(GameObject go, string[] assignment)
        {
            string[] member = assignment[0].Trim().Split('.');
            Component component = go.components.First(c => c.GetType().Name == member[0]);
            FieldInfo field = component.GetType().GetField(member[1]);
            float[] n = assignment[1].Trim().Split(' ').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            field.SetValue(component, field.FieldType == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : Convert.ChangeType(n[0], field.FieldType));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    /// <summary>Reads file:/// paths at once; the data is ready when the coroutine resumes.</summary>
    public class WWW : IDisposable
    {
        readonly string file;
        public WWW(string url)
        {
            // Any URL is read as a local file path; Unity's WWW also fetches web URLs.
            file = url.StartsWith("file:///") ? url.Substring(8) : url;
            error = File.Exists(file) ? null : "Couldn't open file " + file;
        }
        public string error { get; }
        public Texture2D texture => new Texture2D { name = Path.GetFileNameWithoutExtension(file) };
        /// <summary>The stand-in's bundle: a text file naming one clip a line.</summary>
        public AssetBundle assetBundle => new AssetBundle { clips = File.ReadAllLines(file).Select(l => l.Trim()).ToList() };
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        internal List<string> clips;
        /// <summary>
        /// Any name listed in the file loads as a new, empty AnimationClip; Unity returns the
        /// stored asset of its own type, or null.
        /// </summary>
        public Object Load(string name) => clips.Contains(name) ? new AnimationClip { name = name } : null;
        public void Unload(bool unloadAllLoadedObjects) => clips.Clear();
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public bool playAutomatically { get; set; } = true;
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The clip and frame range are ignored and an empty clip is stored under newName, while
        /// Unity makes the new clip from those frames of the given clip.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => clips[newName] = new AnimationClip { name = newName };
        public AnimationClip GetClip(string name) => clips.TryGetValue(name, out AnimationClip c) ? c : null;
        /// <summary>
        /// isPlaying turns true if a default clip is set and never clears; in Unity a non-looping
        /// clip stops at its end, and playAutomatically starts it unaided.
        /// </summary>
        public void Play() => isPlaying = clip;
    }

    public class Renderer : Component
    {
        Material shared;
        /// <summary>
        /// The first read makes a white material of its own, kept for later reads; Unity's material
        /// instead copies the renderer's shared material on first read.
        /// </summary>
        public Material material => shared ?? (shared = new Material());
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// The property name is ignored and the main texture offset is always set; Unity sets the
        /// named property.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class BoxCollider : Behaviour { }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
