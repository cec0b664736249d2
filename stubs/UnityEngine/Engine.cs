// Stand-in for the Unity engine's player loop: the lifecycle messages (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy), Instantiate, Destroy, coroutines, Invoke and Time. The engine is not
// rebuilt: EngineHost.Frame runs one frame when the host (example/ or a test) calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's entries into the stand-in: the frame loop, prefabs, input and what the engine reports.</summary>
    public static class EngineHost
    {
        /// <summary>Exceptions thrown by scripts inside the frame loop; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Addresses that Application.OpenURL was asked to open.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;
        public static bool ShowLogs = true;

        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
        public static void Frame(float deltaTime) { Engine.Frame(deltaTime); }

        /// <summary>An object kept as an asset, outside every scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        /// <summary>Every component of that type on an active object of the scenes.</summary>
        public static List<T> FindAll<T>()
        {
            return Engine.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => !((Object)(object)c).destroyed).ToList();
        }

        /// <summary>Presses a key for the next frame's Input.GetKeyDown.</summary>
        public static void PressKey(KeyCode key) { Engine.keysNext.Add(key); }

        /// <summary>Makes Resources.Load return this asset for the path.</summary>
        public static void RegisterResource(string path, Object asset) { Resources.registered[path] = asset; }

        /// <summary>Destroys every object and forgets all pending work, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.live.ToArray()) Engine.DestroyNow(go);
            Engine.live.Clear();
            Engine.behaviours.Clear();
            Engine.routines.Clear();
            Engine.timers.Clear();
            Engine.destroyQueue.Clear();
            Engine.keysNext.Clear();
            Engine.keysDown.Clear();
            SceneManager.Reset();
            Exceptions.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            Engine.ResetHooks();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Only these two keys exist in this stub, while Unity's KeyCode lists every key, mouse button
    /// and joystick button.
    /// </summary>
    public enum KeyCode { None, Escape }

    public class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public class Debug
    {
        public static void Log(object message) { if (EngineHost.ShowLogs) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (EngineHost.ShowLogs) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { if (EngineHost.ShowLogs) Console.WriteLine("Error: " + message); }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Component> behaviours = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>Per-frame work of the other stand-ins (physics, tweens, Rx, ads), run after the coroutines.</summary>
        internal static event Action frameHooks;
        internal static event Action reset;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal Timer(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal float until;
            internal int frame;
        }

        internal static void AddFrameHook(Action hook, Action onReset) { frameHooks += hook; reset += onReset; }

        internal static void ResetHooks() { if (reset != null) reset(); }

        internal static void Frame(float dt)
        {
            SceneManager.ApplyLoads();
            keysDown.Clear();
            keysDown.UnionWith(keysNext);
            keysNext.Clear();
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            behaviours.RemoveAll(c => c.destroyed);
            Component[] all = behaviours.ToArray();
            foreach (Component c in all)
            {
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in all)
            {
                if (c.started && Runs(c)) Call(c, "Update");
            }
            // Physics steps once per frame here, after every Update, and no FixedUpdate message is
            // ever sent; Unity steps physics on a fixed timestep before Update and sends
            // FixedUpdate with each step.
            Physics2D.Step();
            RunRoutines(false);
            foreach (Timer t in timers.Where(t => t.due <= Time.time).ToArray())
            {
                timers.Remove(t);
                if (t.owner) Call(t.owner, t.method);
            }
            if (frameHooks != null) frameHooks();
            RunRoutines(true);
            foreach (var pair in destroyQueue.Where(p => p.Value <= Time.time).ToArray())
            {
                destroyQueue.Remove(pair);
                DestroyNow(pair.Key);
            }
            live.RemoveAll(g => g.destroyed);
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Sends a message the way the engine does: a missing method is skipped, an exception is logged.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            EngineHost.Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static Component Create(Type type, GameObject go)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (!go.asset && c is MonoBehaviour) behaviours.Add(c);
            return c;
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (was != go.activeInHierarchy) Propagate(go, !was);
        }

        static void Propagate(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active) Wake(c);
                else if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Propagate(child.gameObject, active);
            }
        }

        internal static RectTransform MakeRectTransform(GameObject go)
        {
            if (go.transform is RectTransform rt) return rt;
            Transform old = go.transform;
            rt = (RectTransform)Create(typeof(RectTransform), go);
            go.components.Remove(rt);
            go.components[go.components.IndexOf(old)] = rt;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.SetParentRaw(old.parent);
            old.SetParentRaw(null);
            foreach (Transform child in old.children.ToArray()) child.SetParentRaw(rt);
            old.destroyed = true;
            go.transform = rt;
            rt.awoken = true;
            return rt;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.IsNull(obj)) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                DestroyTree(g, g.activeInHierarchy);
                g.transform.SetParentRaw(null);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored in this stub, while Unity logs an
                // error saying that a Transform cannot be destroyed and the GameObject should be
                // destroyed instead.
                if (c is Transform) return;
                if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject g, bool active)
        {
            foreach (Transform child in g.transform.children.ToArray()) DestroyTree(child.gameObject, active && child.gameObject.activeSelf);
            foreach (Component c in g.components.ToArray())
            {
                if (active && c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c.awoken && !(c is Transform)) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            g.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            if (Step(r)) routines.Add(r);
        }

        /// <summary>Runs the routine to its next wait; false once it has ended.</summary>
        static bool Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    return false;
                }
                if (!more)
                {
                    r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = top.Current;
                r.frame = Time.frameCount;
                if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
                return true;
            }
            return false;
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            if (r.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (r.wait is WaitForSeconds) return Time.time >= r.until;
            if (r.wait is AsyncOperation op) return op.isDone;
            if (r.wait is WWW www) return www.isDone;
            return Time.frameCount > r.frame;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Ready(r, endOfFrame) && !Step(r)) routines.Remove(r);
            }
        }

        /// <summary>Instantiate as the engine does: constructors run, then serialized fields are copied.</summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            if (place != null) place(copy.transform);
            if (copy.activeInHierarchy) Propagate(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_ActiveSelf = source.activeSelf };
            map[source] = copy;
            if (source.transform is RectTransform) MakeRectTransform(copy);
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed) map[c] = Create(c.GetType(), copy);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] pass this check and are copied here,
                    // while Unity's serializer skips them, so a Unity Instantiate leaves them at
                    // the values the constructor gives.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>What the engine's serializer keeps: plain values, object references, and lists, arrays and [Serializable] classes of them.</summary>
        static bool Serialized(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object instance = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, instance, value.GetType(), map);
            return instance;
        }
    }
}
