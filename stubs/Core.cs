// Stand-in for the Unity engine's object model: objects, components, the hierarchy, messages,
// coroutines, invokes and the frame loop. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Assets (sprites, clips, controllers) are copied whole; GameObject copies its tree.
        internal virtual Object Copy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // A component passed in is cloned on its own by member copy and still points at the
            // same GameObject, whereas Unity copies the component's whole GameObject and returns
            // the copy's matching component.
            Object copy = original.Copy();
            // Only GameObject copies get "(Clone)" added here; Unity adds it to the name of any
            // object it instantiates.
            if (original is GameObject) copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) return go as T;
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal bool keep;
        internal bool inScene;
        internal Transform parentTransform;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (parentTransform == null ? inScene : parentTransform.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components) : this(name, true, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene, bool rect = false)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            this.inScene = inScene;
            if (inScene) Engine.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, before);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) return c as T;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                // Matches the whole name only, so a name containing "/" is compared literally,
                // whereas Unity treats it as a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        internal override Object Copy()
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(this, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component) Engine.CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.inScene = true;
            Engine.roots.Add(copy);
            Engine.ActiveChanged(copy, false);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.parentTransform = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public new string name { get { return go.name; } set { go.name = value; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this && c.method == methodName) c.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time, frame = Engine.frame });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal int frame;
        internal float due;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return go.parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            // World position is the plain sum of local positions up the parent chain, ignoring
            // parent rotation and scale, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// The turn is applied before the current rotation, that is, about a world axis, while
        /// Unity's Rotate defaults to Space.Self and turns about the object's own axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool before = go.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            else Engine.roots.Remove(go);
            go.parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (go.inScene) Engine.roots.Add(go);
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(go, before);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part && !c.go.destroyed);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// The host's side of the stand-in: scenes, the frame loop, input and focus.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static int frame;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public int frame;
        }

        public static IEnumerable<GameObject> Roots { get { return roots.Where(r => !r.destroyed).ToList(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Drops every object, pending call and scene request, and sets the clock to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots) DestroyNow(go);
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            sceneToLoad = null;
            frame = 0;
            Time.time = 0;
            Input.Clear();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in Roots.Where(r => !r.keep)) DestroyNow(go);
            scenes[name]();
        }

        /// <summary>Runs one frame of game time, in Unity's order.</summary>
        public static void Frame()
        {
            frame++;
            Time.time = frame * FrameTime;
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
            StartPending();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
            Physics2D.Step();
            StartPending();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            RunCoroutines();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
            while (destroyQueue.Count > 0)
            {
                List<Object> queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            Input.Clear();
        }

        /// <summary>Sends OnApplicationFocus to every behaviour, as when the app is left or entered.</summary>
        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationFocus", focus);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToList()) Collect(r, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed) return;
            list.Add(go);
            foreach (Transform c in go.transform.children.ToList()) Collect(c.gameObject, list);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.isActiveAndEnabled; }

        static void StartPending()
        {
            List<MonoBehaviour> todo;
            while ((todo = Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in todo)
                {
                    if (b.started || !Live(b)) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (Live(b) && b.started) Send(b, message, args);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            // Only Awake is sent on activation; this stub never sends OnEnable, which Unity sends
            // after Awake and each time an enabled behaviour becomes active again.
            Send(c, "Awake");
        }

        /// <summary>Wakes what became active (Awake once) and disables what became inactive.</summary>
        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (before == now) return;
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (GameObject g in list)
            {
                foreach (Component c in g.components.ToList())
                {
                    if (now && g.activeInHierarchy) Awake(c);
                    else if (!now && c.awoken && c is MonoBehaviour)
                    {
                        coroutines.RemoveAll(r => r.owner == c);
                        if (((MonoBehaviour)c).enabled) Send(c, "OnDisable");
                    }
                }
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component)
            {
                Component c = (Component)o;
                if (c.awoken && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = o as GameObject;
            if (go == null) { o.destroyed = true; return; }
            var list = new List<GameObject>();
            Collect(go, list);
            bool active = go.activeInHierarchy;
            foreach (GameObject g in list)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
                {
                    if (active && g.activeInHierarchy && b.awoken && b.enabled) Send(b, "OnDisable");
                    if (b.awoken) Send(b, "OnDestroy");
                }
            }
            foreach (GameObject g in list)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            if (go.parentTransform != null) go.parentTransform.children.Remove(go.transform);
            roots.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e.ToString());
                return;
            }
            c.frame = frame;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator or Coroutine
            // included, waits just one frame here, while Unity waits for a nested routine to
            // finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.due = wait == null ? 0 : Time.time + wait.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.frame < frame && Time.time >= c.due - 0.0001f) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.ToList())
            {
                if (p.owner.destroyed) { invokes.Remove(p); continue; }
                if (p.frame < frame && Time.time >= p.due - 0.0001f)
                {
                    invokes.Remove(p);
                    Send(p.owner, p.method);
                }
            }
        }

        /// <summary>Copies a component's fields to its copy: values, strings and engine objects
        /// (mapped into the copied tree); other references keep the copy's own new ones.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private ones included, while Unity copies only
            // serialized fields; Unity's serializer also copies the contents of serializable lists
            // and arrays.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object && map.ContainsKey((Object)v)) f.SetValue(to, map[(Object)v]);
                    else if (v == null || v is Object || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
                }
            }
        }
    }
}
