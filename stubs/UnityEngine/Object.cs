// Stand-in of the Unity engine (not Unity's code): objects, components, a script's life and the
// frame loop that the host program drives. Only what the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o, float t = 0) { if (o) Engine.destroys.Add((o, Time.time + t)); }
        /// <summary>
        /// Marks the root of whatever object is given, while Unity keeps only root objects and
        /// warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.Root.gameObject.keep = true;
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>Copies an object with its children; references inside the copy point into the copy.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Engine.Building(() => Copy(original, null, map));
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object && map.TryGetValue(v, out object m)) f.SetValue(c, m);
                        else if (v is Object[] a)
                        {
                            var b = (Array)a.Clone();
                            for (int i = 0; i < a.Length; i++) if (a[i] is object e && map.TryGetValue(e, out object n)) b.SetValue(n, i);
                            f.SetValue(c, b);
                        }
                    }
            copy.transform.position = original.transform.position;
            Engine.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the original name; Unity puts "(Clone)" after the name of a copy's
            // root.
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.SetParent(parent);
            g.transform.localPosition = o.transform.localPosition;
            foreach (Component c in o.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: lists, arrays of plain values and other references that are not
                // engine objects stay shared between original and copy, where Unity's Instantiate
                // copies serialized fields.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in o.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !Engine.building)
            {
                if (value) Engine.Activate(this, true);
                else Engine.Deactivate(this);
            }
        }

        public void SendMessage(string method, object value)
        {
            // A name that no behaviour has gives no error here, unlike Unity's default, which logs
            // that there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, method, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() where T : Component =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // No rotation or scale: world position is the sum of the local positions up the parent
            // chain.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Always world up, unlike Unity, where it follows the rotation.
        /// </summary>
        public Vector3 up => Vector3.up;
        internal Transform Root => parent == null ? this : parent.Root;
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));

        public void SetParent(Transform p)
        {
            // The local position is kept, so the world position moves with the new parent, unlike
            // Unity's SetParent, which by default keeps the world position.
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time, repeat = repeatRate });

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float at;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>The frame loop: the host calls Frame; a scene is built between Building's brackets.</summary>
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object o, float at)> destroys = new List<(Object, float)>();
        internal static bool building;
        static float fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Objects made inside build get Awake and OnEnable only once build is over.</summary>
        public static T Building<T>(Func<T> build)
        {
            bool was = building;
            building = true;
            try { return build(); } finally { building = was; }
        }

        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            // An exception stops the whole frame here, while Unity logs it and goes on with the
            // other scripts.
            try { if (m != null && !b.destroyed) m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>The object and its children that are active themselves: what turns on or off with it.</summary>
        static MonoBehaviour[] Branch(GameObject g) =>
            g.components.OfType<MonoBehaviour>().Concat(g.transform.children.Where(c => c.gameObject.active).SelectMany(c => Branch(c.gameObject))).ToArray();

        /// <summary>Wakes what is new; with again, calls OnEnable on what was awake before.</summary>
        internal static void Activate(GameObject g, bool again = false)
        {
            foreach (MonoBehaviour b in Branch(g))
                if (!b.gameObject.activeInHierarchy) continue;
                else if (!b.awoken) Wake(b);
                else if (again && b.enabled) Call(b, "OnEnable");
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour b in Branch(g))
            {
                coroutines.RemoveAll(c => c.owner == b);
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
        }

        /// <summary>Runs a coroutine up to its next yield.</summary>
        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.owner || !c.routine.MoveNext()) return;
            // Only WaitForSeconds delays; any other yielded value, a nested routine included,
            // counts as no wait and resumes at the next coroutine pass of Frame, while Unity waits
            // for a nested coroutine to end.
            c.at = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            coroutines.Add(c);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

        /// <summary>One frame of dt real seconds: Start, the physics steps, Update, timers, removals, a scene load.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running().Where(b => !b.started && b.awoken))
            {
                b.started = true;
                Call(b, "Start");
            }
            float frameDelta = Time.deltaTime;
            for (fixedTime += frameDelta; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running().Where(b => b.started)) Call(b, "FixedUpdate");
                Rigidbody2D.Simulate();
            }
            Time.deltaTime = frameDelta;
            foreach (MonoBehaviour b in Running().Where(b => b.started)) Call(b, "Update");
            foreach (Timer t in timers.Where(t => t.at <= Time.time).ToArray())
            {
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                if (t.owner) Call(t.owner, t.method);
            }
            foreach (Coroutine c in coroutines.Where(c => c.at <= Time.time).ToArray()) Step(c);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(d);
                Remove(d.o);
            }
            Application.LoadPending();
        }

        internal static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                foreach (Transform t in g.transform.Tree().ToArray())
                {
                    foreach (Component c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.SetParent(null);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
            timers.RemoveAll(t => t.owner == c);
            coroutines.RemoveAll(r => r.owner == c);
        }

        /// <summary>A fresh world: every object removed, time and saved data reset.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) Remove(g);
            timers.Clear();
            coroutines.Clear();
            destroys.Clear();
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            PlayerPrefs.DeleteAll();
            Input.Set(new Touch[0], null);
            Application.quit = false;
            Application.pending = null;
            Social.scores.Clear();
        }
    }
}
