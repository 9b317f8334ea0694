// Stand-in for the Unity engine (UnityEngine), which can't run here: objects in a hierarchy, the
// MonoBehaviour messages called by name as Unity calls them, coroutines, time, input and
// PlayerPrefs. Nothing is drawn and no physics is simulated. The host (the console player or a
// test) builds the scene through SceneManager, runs the frames and reports triggers and
// collisions through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";
        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destruction is immediate here, no OnDestroy is sent and a removed component gets no
        /// OnDisable; Unity delays destruction until after the current Update loop and calls
        /// OnDisable and OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) g.Kill();
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        public static void DestroyImmediate(Object o) => Destroy(o);

        public static void DontDestroyOnLoad(Object o)
        {
            var t = o as Transform ?? (o as Component)?.transform ?? ((GameObject)o).transform;
            while (t.parent) t = t.parent;
            t.gameObject.kept = true;
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, kept;
        readonly Transform _transform = new Transform();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(_transform);
            Engine.roots.Add(_transform);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.Changed(this, was);
        }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            // Unity wakes a component added to an active object at once.
            if (!Engine.loading && c is Behaviour b && activeInHierarchy) Engine.Enable(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        /// <summary>Only active objects are found, by name.</summary>
        public static GameObject Find(string name) =>
            Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public void SendMessage(string methodName, object value = null)
        {
            var args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var b in components.OfType<Behaviour>().ToList()) received |= Engine.Send(b, methodName, args);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal void Kill()
        {
            if (activeInHierarchy)
            {
                self = false;
                Engine.Changed(this, true);
            }
            foreach (var g in Engine.Tree(this, false))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            (transform.parent == null ? Engine.roots : transform.parent.children).Remove(transform);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component[] GetComponents(Type type) => owner.GetComponents(type);

        /// <summary>Depth first, on active objects only, this one included.</summary>
        public T GetComponentInChildren<T>() =>
            Engine.Tree(owner, true).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        /// <summary>
        /// Inactive parents are searched too, unlike Unity's GetComponentInParent, which by default
        /// skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition) + _parent.position;
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale;
                localPosition = Vector3.Scale(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
            }
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        /// <summary>Setting it keeps the world pose, as Unity does.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                if (value == _parent) return;
                bool was = gameObject.activeInHierarchy;
                var p = position;
                var r = rotation;
                (_parent == null ? Engine.roots : _parent.children).Remove(this);
                _parent = value;
                (value == null ? Engine.roots : value.children).Add(this);
                position = p;
                rotation = r;
                Engine.Changed(gameObject, was);
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, false);

        /// <summary>Throws on a null handle.</summary>
        public void StopCoroutine(Coroutine routine) => routine.stopped = true;

        /// <summary>Keeps running while the object is inactive, as Unity's invokes do.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Start(this, Repeat(methodName, time, repeatRate), true).invoke = methodName;

        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal bool stopped, keep;
        internal string invoke;
    }

    /// <summary>Waits on scaled time, so it stalls while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>The host's side of the engine: the frame loop, the wake-up and the physics reports.</summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool loading;

        public static IEnumerable<Transform> Roots => roots.ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                if (!activeOnly || c.gameObject.self)
                    foreach (var d in Tree(c.gameObject, activeOnly)) yield return d;
        }

        /// <summary>Every object, inactive ones too, in hierarchy order.</summary>
        public static IEnumerable<GameObject> All() => Roots.SelectMany(t => Tree(t.gameObject, false));

        /// <summary>Builds objects without waking them, then wakes the active ones as a scene load does.</summary>
        internal static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var g in All().ToList())
                if (g.activeInHierarchy)
                    foreach (var b in g.components.OfType<Behaviour>().ToList())
                        if (!b.awoken) Enable(b);
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, OnGUI.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Each call checks that the script is still live: an earlier one may have hidden it.
            var live = All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    if (Invoke(b, Find(b, "Start", 0), new object[0]) is IEnumerator e) ((MonoBehaviour)b).StartCoroutine(e);
                }
            // FixedUpdate runs exactly once a frame while time runs, unlike Unity, which runs it
            // zero or more times a frame on a fixed timestep.
            if (Time.timeScale > 0) foreach (var b in live) if (Live(b)) Send(b, "FixedUpdate");
            foreach (var b in live) if (Live(b)) Send(b, "Update");
            foreach (var co in coroutines.ToList())
            {
                // Only WaitForSeconds and AsyncOperation hold a routine back; any other yielded
                // value, a nested Coroutine included, resumes it on the next frame, whereas Unity
                // waits for a yielded Coroutine to finish.
                if (co.stopped || !co.owner) coroutines.Remove(co);
                else if (co.routine.Current is WaitForSeconds ? Time.time >= co.until : !(co.routine.Current is AsyncOperation a) || a.isDone) Step(co);
            }
            // OnGUI is called once a frame here; Unity calls it once per GUI event, several times
            // a frame.
            foreach (var b in live) if (Live(b)) Send(b, "OnGUI");
            Input.EndFrame();
        }

        static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>The physics engine's report: other's collider entered trigger; both sides hear it.</summary>
        public static void Trigger(GameObject trigger, GameObject other)
        {
            Broadcast(trigger, "OnTriggerEnter", other.GetComponent<Collider>());
            Broadcast(other, "OnTriggerEnter", trigger.GetComponent<Collider>());
        }

        public static void Collide(GameObject a, GameObject b)
        {
            Broadcast(a, "OnCollisionEnter", new Collision(b));
            Broadcast(b, "OnCollisionEnter", new Collision(a));
        }

        static void Broadcast(GameObject g, string message, object arg)
        {
            if (g.activeInHierarchy) foreach (var b in g.components.OfType<Behaviour>().ToList()) Send(b, message, arg);
        }

        /// <summary>A clean engine: no objects, no coroutines, no saved prefs, time and input at rest.</summary>
        public static void Reset()
        {
            foreach (var t in Roots) Object.Destroy(t.gameObject);
            coroutines.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
            Input.Set(Vector3.zero, false);
            Input.EndFrame();
            AudioListener.volume = 1;
        }

        internal static void Changed(GameObject go, bool was)
        {
            if (loading || go.activeInHierarchy == was) return;
            foreach (var g in Tree(go, true).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (was) Disable(b);
                    else Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        static void Disable(Behaviour b)
        {
            if (b.awoken && b.enabled) Send(b, "OnDisable");
            coroutines.ForEach(co => co.stopped |= co.owner == b && !co.keep);
        }

        internal static void Cancel(MonoBehaviour owner, string invoke) =>
            coroutines.ForEach(co => co.stopped |= co.owner == owner && co.invoke == invoke);

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, bool keep)
        {
            var co = new Coroutine { owner = owner, routine = routine, keep = keep };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) co.stopped = true;
                else if (co.routine.Current is WaitForSeconds w) co.until = Time.time + w.seconds;
            }
            catch (Exception e)
            {
                co.stopped = true;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        static MethodInfo Find(Component c, string name, int parameters)
        {
            var key = (c.GetType(), name, parameters);
            if (methods.TryGetValue(key, out var m)) return m;
            // A script's private messages count on its base classes too.
            for (var t = c.GetType(); m == null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        /// <summary>Calls the message if the script has it; an exception is logged, as Unity does.</summary>
        internal static bool Send(Behaviour b, string name, params object[] args)
        {
            var m = Find(b, name, args.Length) ?? Find(b, name, 0);
            if (m == null) return false;
            Invoke(b, m, m.GetParameters().Length == 0 ? new object[0] : args);
            return true;
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m?.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// No smoothing: it equals deltaTime, unlike Unity, which averages it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Set by the host before a frame; a button's down and up last one frame.</summary>
    public static class Input
    {
        static bool pressed, wasPressed;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// The button number is ignored, so every button reports the one pressed state; Unity
        /// tracks each mouse button apart.
        /// </summary>
        public static bool GetMouseButton(int button) => pressed;
        public static bool GetMouseButtonDown(int button) => pressed && !wasPressed;
        public static bool GetMouseButtonUp(int button) => !pressed && wasPressed;

        public static void Set(Vector3 mouse, bool mousePressed, params Touch[] activeTouches)
        {
            mousePosition = mouse;
            pressed = mousePressed;
            touches = activeTouches;
        }

        internal static void EndFrame() => wasPressed = pressed;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        public static IEnumerable<KeyValuePair<string, int>> All => ints.ToList();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
