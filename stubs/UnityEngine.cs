// Stand-in for the Unity engine, which cannot run here: only the members that the game's scripts
// and the host call, doing their work on plain objects. The player loop is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys at once and, for a component, its whole GameObject, whereas Unity removes only
        /// that component and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g) Host.Destroy(g);
        }
        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = Host.Copy(original as GameObject, parent);
            Host.Wake(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (active != value) Host.Change(this, () => active = value);
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Host.Add(b, true);
            if (!Host.loading) Host.Wake(this);
            return c;
        }
        /// <summary>
        /// Matches the exact name of an active object only; Unity's Find also takes a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Sums local positions only; unlike Unity, parent rotation and scale do not affect it, so
        /// localScale changes nothing here.
        /// </summary>
        public Vector3 position => parent is null ? localPosition : parent.position + localPosition;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parent)) return;
            Vector3 world = position;
            Host.Change(gameObject, () =>
            {
                parent?.children.Remove(this);
                parent = p;
                p?.children.Add(this);
            });
            if (worldPositionStays) localPosition = world - (p is null ? Vector3.zero : p.position);
        }
        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
        internal bool IsUnder(Transform t) => ReferenceEquals(this, t) || (parent is not null && parent.IsUnder(t));
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Host.StartCoroutine(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this && c.method == methodName)) c.done = true;
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
        public static void print(object message) => Debug.Log(message);
        internal override Component Copy()
        {
            var b = (MonoBehaviour)base.Copy();
            b.awake = b.started = false;
            return b;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float realtimeSinceStartup => (float)Host.realtime;
    }

    public static class Input
    {
        /// <summary>
        /// True only for the left button, and only during the frame run by Host.Tap.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.tapped;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields so a host can set them; in Unity these are read-only properties.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath;
        /// <summary>
        /// Settable here so a host can go offline; Unity's is read-only and reports the device.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // ROOM_ESCAPE_DATA names the folder; without it the game keeps its files in one fixed folder.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Environment.GetEnvironmentVariable("ROOM_ESCAPE_DATA") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RoomEscape");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }
        /// <summary>
        /// Only logs the address, where Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load() => store = System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
        static void Save()
        {
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(store));
        }
        public static int GetInt(string key, int defaultValue = 0) => store.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => store.Strings.TryGetValue(key, out var v) ? v : "";
        public static bool HasKey(string key) => store.Ints.ContainsKey(key) || store.Strings.ContainsKey(key);
        public static void SetInt(string key, int value)
        {
            // Volume sets "level" every fixed step: the file is written only when a value changes.
            if (store.Ints.TryGetValue(key, out var old) && old == value) return;
            DeleteKey(key);
            store.Ints[key] = value;
            // Each change is written to the file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            Save();
        }
        public static void SetString(string key, string value)
        {
            DeleteKey(key);
            store.Strings[key] = value;
            Save();
        }
        public static void DeleteKey(string key)
        {
            if (store.Ints.Remove(key) | store.Strings.Remove(key)) Save();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Files under Resources/ beside the build output, by path without extension.
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var asset))
            {
                bool text = typeof(T) == typeof(TextAsset);
                string file = (text ? new[] { ".json", ".txt" } : new[] { ".png" })
                    .Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e))
                    .FirstOrDefault(System.IO.File.Exists);
                if (file != null)
                {
                    // A texture here is an empty object named after its file; its pixels are never
                    // read.
                    asset = text ? new TextAsset { text = System.IO.File.ReadAllText(file) } : new Texture();
                    asset.name = Path.GetFileNameWithoutExtension(file);
                }
                loaded[key] = asset;
            }
            return asset as T;
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Debug.Log("sound " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        public bool Play(string clip)
        {
            Debug.Log(name + " plays " + clip);
            // Always true and plays nothing; Unity's Play returns false when the clip is missing.
            return true;
        }
    }

    public class Canvas : Behaviour { }
    public class Collider : Component { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera on any active object, whereas Unity's main is the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active collider whose position lies within half a unit of the ray.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            Vector3 d = direction * (1 / direction.magnitude);
            hit = default;
            float best = float.MaxValue;
            foreach (var g in Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<Collider>()))
            {
                Vector3 v = g.transform.position - origin;
                float t = v.x * d.x + v.y * d.y + v.z * d.z;
                if (t >= 0 && t <= maxDistance && t < best && (v - d * t).magnitude <= 0.5f)
                {
                    best = t;
                    hit.collider = g.GetComponent<Collider>();
                }
            }
            return hit.collider;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => 0;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static bool operator ==(Color p, Color q) =>
            Math.Abs(p.r - q.r) + Math.Abs(p.g - q.g) + Math.Abs(p.b - q.b) + Math.Abs(p.a - q.a) < 1e-5f;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => 0;
        public override string ToString() => $"{r:0.##},{g:0.##},{b:0.##},{a:0.##}";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override Component Copy()
        {
            var b = (Button)base.Copy();
            // A copy starts with no listeners at all; Unity's Instantiate keeps the ones set in
            // the inspector and drops only those added in code.
            b.onClick = new ButtonClickedEvent();
            return b;
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scenes.IndexOf(Host.scene) };
        public static void LoadScene(string sceneName) => Host.pending = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Host.loads.Add(op);
            return op;
        }
    }
}
