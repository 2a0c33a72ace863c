// Stand-in for Unity's player loop and scene loading, part of the Unity stand-in: the host (the
// example's start, or a test) registers scenes, loads the first, and then plays it frame by frame
// on a simulated clock, taps, sends events and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each frame advances the clocks by this fixed 0.02 s, unlike Unity, whose frame time
        /// varies; as the fixed step too, it gives one FixedUpdate per frame at time scale 1, one
        /// every other frame at 0.5 and none at 0.
        /// </summary>
        const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<string> scenes = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string scene, pending;
        internal static bool loading, tapped;
        internal static double realtime, time;
        static double fixedTime;
        static int frame;

        /// <summary>Destroys every object, forgets the scenes and starts the clock again; PlayerPrefs
        /// are read anew from Application.persistentDataPath, as at a program start.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Destroy(g);
            behaviours.Clear();
            coroutines.Clear();
            loads.Clear();
            scenes.Clear();
            builders.Clear();
            scene = pending = null;
            realtime = time = fixedTime = 0;
            Time.timeScale = 1;
            Screen.width = 1920;
            Screen.height = 1080;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Load();
        }

        /// <summary>Registers a scene; scenes are numbered (build index) in the order they are added.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(name);
            builders[name] = build;
        }

        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToArray()) Destroy(g);
            behaviours.RemoveAll(b => !b);
            loads.Clear();
            scene = name;
            pending = null;
            loading = true;
            try { builders[name](); }
            finally { loading = false; }
            Wake(null);
        }

        public static void Frame()
        {
            frame++;
            realtime += FrameTime;
            time += FrameTime * Time.timeScale;
            fixedTime += FrameTime * Time.timeScale;
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.awake && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            for (; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime) Each("FixedUpdate");
            Each("Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            // A scene change takes effect at the end of the frame that asked for it, after every
            // Update and coroutine; an async load is activated the same way once
            // allowSceneActivation is true, with none of the loading frames Unity would take.
            if (pending != null) LoadScene(pending);
            else if (loads.FirstOrDefault(o => o.allowSceneActivation) is AsyncOperation op)
            {
                op.isDone = true;
                LoadScene(op.scene);
            }
        }

        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        /// <summary>A tap on the object: its Button is clicked when enabled and shown; then one frame.</summary>
        public static string Tap(string name)
        {
            var g = Find(name);
            if (g is null) return "there is no " + name;
            string said = null;
            var button = g.GetComponent<Button>();
            if (!button) said = name + " is not a button";
            else if (!g.activeInHierarchy) said = name + " is not shown";
            else if (!button.enabled) said = name + " is disabled";
            else Catch(button.onClick.Invoke);
            // A Unity Button also needs interactable set and a pointer raycast that reaches it;
            // here a click only needs the Button enabled and its object shown. tapped makes
            // Input.GetMouseButtonDown(0) true for the one frame that follows.
            tapped = true;
            Frame();
            tapped = false;
            return said;
        }

        /// <summary>Calls a public method on the object's scripts, as a scene's event would.</summary>
        public static string Send(string name, string method, int? argument = null)
        {
            var g = Find(name);
            if (g is null) return "there is no " + name;
            var args = argument.HasValue ? new object[] { argument.Value } : new object[0];
            foreach (var b in g.components.OfType<MonoBehaviour>())
            {
                var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
                if (m != null && m.GetParameters().Length == args.Length)
                {
                    Catch(() => m.Invoke(b, args));
                    return null;
                }
            }
            return name + " has no " + method;
        }

        public static void Pause() => Each("OnApplicationPause", true);
        public static void Resume() => Each("OnApplicationPause", false);

        /// <summary>Any object of that name, one shown in preference.</summary>
        public static GameObject Find(string name) =>
            GameObject.Find(name) ?? objects.FirstOrDefault(g => g.name == name);

        /// <summary>The hierarchy, one line an object.</summary>
        public static string Show()
        {
            var text = new StringBuilder();
            void Line(Transform t, int depth)
            {
                var g = t.gameObject;
                text.Append(new string(' ', depth * 2)).Append(g.name).Append(g.activeSelf ? "" : " (hidden)");
                var raw = g.GetComponent<RawImage>();
                if (raw && raw.texture) text.Append(" [" + raw.texture.name + "]");
                if (raw && raw.color != Color.white) text.Append(" colour " + raw.color);
                var image = g.GetComponent<Image>();
                if (image && image.sprite) text.Append(" [" + image.sprite.name + "]");
                var label = g.GetComponent<Text>();
                if (label) text.Append(" \"" + label.text + "\"");
                var button = g.GetComponent<Button>();
                if (button && !button.enabled) text.Append(" (disabled)");
                if (t.localScale != Vector3.one) text.Append($" scale {t.localScale.x:0.#####}");
                text.AppendLine();
                foreach (var child in t.children) Line(child, depth + 1);
            }
            foreach (var g in objects.Where(g => g.transform.parent is null)) Line(g.transform, 0);
            return text.ToString();
        }

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Each(string method, params object[] args)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, method, args);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return m;
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = Method(b.GetType(), method);
            if (m != null) Catch(() => m.Invoke(b, args));
        }

        // As Unity does, an exception in a script is printed and the game goes on.
        static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void Add(MonoBehaviour b, bool fill)
        {
            behaviours.Add(b);
            if (!fill) return;
            // As Unity's serializer does, public fields left null that are arrays, lists or
            // [Serializable] classes get empty ones.
            foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (f.GetValue(b) != null) continue;
                if (t.IsArray) f.SetValue(b, Array.CreateInstance(t.GetElementType(), 0));
                else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) ||
                    (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)))
                    f.SetValue(b, Activator.CreateInstance(t));
            }
        }

        // Awake and OnEnable for the scripts under g (all, when g is null) that are shown and not yet awake.
        internal static void Wake(GameObject g)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.awake && b && b.gameObject.activeInHierarchy && (g is null || b.transform.IsUnder(g.transform))) Enable(b);
        }

        static void Enable(MonoBehaviour b)
        {
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (Live(b)) Call(b, "OnEnable");
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.awake && b.enabled) Call(b, "OnDisable");
            foreach (var c in coroutines.Where(c => c.owner == b)) c.done = true;
        }

        /// <summary>Makes a change that may show or hide g, and tells the scripts under it.</summary>
        internal static void Change(GameObject g, Action change)
        {
            var under = behaviours.Where(b => b && b.transform.IsUnder(g.transform)).ToArray();
            var shown = under.Select(b => b.gameObject.activeInHierarchy).ToArray();
            change();
            if (loading) return;
            for (int i = 0; i < under.Length; i++)
            {
                bool now = under[i].gameObject.activeInHierarchy;
                if (now && !shown[i]) Enable(under[i]);
                else if (!now && shown[i]) Disable(under[i]);
            }
        }

        internal static void Destroy(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) g.SetActive(false);
            foreach (var child in g.transform.children.ToArray()) Destroy(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        // A copy of the object, its children and their components; listeners added at run time stay behind.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { active = original.active };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            copy.transform.SetParent(parent, false);
            foreach (var c in original.components.Skip(1))
            {
                var made = c.Copy();
                made.gameObject = copy;
                copy.components.Add(made);
                if (made is MonoBehaviour b) Add(b, false);
            }
            foreach (var child in original.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.routine.Current)
            {
                case WaitForSeconds _: return frame > c.frame && time >= c.until - 1e-6;
                case AsyncOperation op: return op.isDone;
                default: return frame > c.frame;
            }
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Catch(() => more = c.routine.MoveNext());
            if (!more) c.done = true;
            c.frame = frame;
            if (c.routine.Current is WaitForSeconds w) c.until = time + w.seconds;
        }
    }
}
