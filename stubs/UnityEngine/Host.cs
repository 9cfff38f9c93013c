// Stands in for Unity's engine: the player loop, the scene, and what the scene held. Host is the host's side, not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in (not part of Unity): the host example builds the scene, runs
    /// frames and waits through it until no reply is in flight.
    /// </summary>
    public static class Host
    {
        /// <summary>Simulated seconds per frame: Time.time and deltaTime advance by this much each Frame.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Application.persistentDataPath: where PlayerPrefs keeps its file.</summary>
        public static string DataPath = Path.Combine(Path.GetTempPath(), "GamePersistentData");
        /// <summary>What kind of asset lies at a Resources path (a full path, or a folder ending in '/'),
        /// for Resources.Load without a type; any other path holds a prefab.</summary>
        public static readonly Dictionary<string, Type> Assets = new Dictionary<string, Type>();

        static readonly Queue<Action> posted = new Queue<Action>();
        static int pending;

        /// <summary>Queues work for the main thread; it runs at the start of the next frame.</summary>
        public static void Post(Action a) { lock (posted) posted.Enqueue(a); }
        public static void BeginPending() { Interlocked.Increment(ref pending); }
        public static void EndPending() { Interlocked.Decrement(ref pending); }
        /// <summary>True while a reply is in flight or posted work waits for a frame.</summary>
        public static bool Busy { get { lock (posted) return Volatile.Read(ref pending) > 0 || posted.Count > 0; } }
        /// <summary>Posted work waiting for a frame (the host runs a frame only then while a reply is in flight).</summary>
        public static int Posted { get { lock (posted) return posted.Count; } }

        /// <summary>A key pressed for the next frame (Input.GetKeyDown).</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }
        /// <summary>The scene's root objects.</summary>
        public static GameObject[] Roots() { return roots.Where(g => !g.destroyed).ToArray(); }

        /// <summary>
        /// Builds the scene as Unity loads one: components added while build runs are only registered;
        /// then every serialized field is filled, and only then are they woken (Awake, OnEnable), so
        /// scripts can be linked to each other whatever the order they were added in.
        /// </summary>
        public static void BuildScene(Action build)
        {
            building = true;
            try { build(); } finally { building = false; }
            FillAndWake(built.ToList());
        }

        /// <summary>Runs one frame: posted work, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += FrameTime;
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            Action[] work;
            lock (posted) { work = posted.ToArray(); posted.Clear(); }
            foreach (Action a in work)
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            foreach (MonoBehaviour b in startQueue.ToList())
            {
                startQueue.Remove(b);
                b.queuedStart = false;
                if (b.destroyed || b.started || !b.live) continue;
                b.started = true;
                if (Call(b, Of(b.GetType()).Start, null) is IEnumerator routine) b.StartCoroutine(routine);
            }
            Each(c => c.FixedUpdate);
            Each(c => c.Update);
            Coroutines.RunInvokes();
            Coroutines.Resume(false);
            Each(c => c.LateUpdate);
            Coroutines.Resume(true);
            foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => Time.time >= d.Value).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            if (sceneToLoad != null) LoadNow();
        }

        /// <summary>Clears the scene and the clock (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in Roots()) DestroyNow(g);
            roots.Clear(); updaters.Clear(); startQueue.Clear(); destroyQueue.Clear(); built.Clear();
            Coroutines.running.Clear(); Coroutines.invokes.Clear();
            lock (posted) posted.Clear();
            keysNext.Clear(); keysDown.Clear();
            sceneName = "MainScene"; sceneToLoad = null;
            Time.time = 0f; levelLoadTime = 0f; frameCount = 0;
        }

        // ---- the engine's own state ----
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static int frameCount;
        internal static float levelLoadTime;
        internal static string sceneName = "MainScene";
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>(), startQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> built = new List<Component>();
        static bool building, filling;
        static string sceneToLoad;

        class Callbacks { public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy; }
        static readonly Dictionary<Type, Callbacks> callbacks = new Dictionary<Type, Callbacks>();

        // Unity finds the messages by name, private ones included; cached per type.
        static Callbacks Of(Type t)
        {
            if (!callbacks.TryGetValue(t, out Callbacks cb))
            {
                Func<string, MethodInfo> find = n => { MethodInfo m = FindMethod(t, n, null); return m != null && m.GetParameters().Length == 0 ? m : null; };
                cb = new Callbacks
                {
                    Awake = find("Awake"), OnEnable = find("OnEnable"), Start = find("Start"), Update = find("Update"),
                    FixedUpdate = find("FixedUpdate"), LateUpdate = find("LateUpdate"), OnDisable = find("OnDisable"), OnDestroy = find("OnDestroy")
                };
                callbacks[t] = cb;
            }
            return cb;
        }

        internal static MethodInfo FindMethod(Type t, string name, object value)
        {
            MethodInfo fallback = null;
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && value == null) return m;
                    if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                    if (ps.Length == 0 || (ps.Length == 1 && value == null && !ps[0].ParameterType.IsValueType)) fallback = fallback ?? m;
                }
            return fallback;
        }

        // A script's exception is logged and the loop goes on, as in Unity.
        internal static object Call(MonoBehaviour b, MethodInfo m, object value)
        {
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void Each(Func<Callbacks, MethodInfo> pick)
        {
            foreach (MonoBehaviour b in updaters.ToList())
                if (b.live && b.started && !b.destroyed) Call(b, pick(Of(b.GetType())), null);
        }

        // An added component is filled, with the components made for its fields, before any of them wakes.
        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null) { Register(b); b.deferred = true; }
            built.Add(c);
            if (building) return;
            if (filling) Fill(c);
            else FillAndWake(new List<Component> { c });
        }

        static void FillAndWake(List<Component> added)
        {
            filling = true;
            try { foreach (Component c in added) if (!c.destroyed) Fill(c); } finally { filling = false; }
            List<Component> wake = built.ToList();
            built.Clear();
            foreach (MonoBehaviour b in wake.OfType<MonoBehaviour>()) { b.deferred = false; Refresh(b); }
        }

        static void Register(MonoBehaviour b)
        {
            Callbacks cb = Of(b.GetType());
            if (cb.Update != null || cb.FixedUpdate != null || cb.LateUpdate != null) updaters.Add(b);
        }

        // Awake when the object is first active; OnEnable/OnDisable as it becomes active and enabled or not.
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.destroyed || b.deferred) return;
            Callbacks cb = Of(b.GetType());
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, cb.Awake, null);
                if (b.destroyed) return;
                active = b.gameObject.activeInHierarchy;
            }
            bool live = active && b.enabledField;
            if (live == b.live) return;
            b.live = live;
            if (live)
            {
                if (!b.started && !b.queuedStart) { b.queuedStart = true; startQueue.Add(b); }
                Call(b, cb.OnEnable, null);
            }
            else
            {
                if (!active) Coroutines.Forget(b, false);
                Call(b, cb.OnDisable, null);
            }
        }

        internal static void Refresh(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Refresh(b);
            foreach (Transform t in g.transform.children.ToList()) Refresh(t.gameObject);
        }

        // ---- what the scene held: serialized fields ----
        const int ArrayLength = 10;   // Unity-object arrays and lists get this many children (LuckyGiftUI indexes its 10 boxes)
        const int MaxDepth = 3;       // nesting of the app's scripts made for fields
        static int fillDepth;

        static void Fill(Component c)
        {
            Assembly engine = typeof(Host).Assembly;
            if (c.GetType().Assembly == engine || fillDepth >= MaxDepth) return;
            fillDepth++;
            try
            {
                for (Type k = c.GetType(); k.Assembly != engine; k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                            && !f.IsDefined(typeof(HideInInspector), false) && f.GetValue(c) == null)
                            f.SetValue(c, Make(f.FieldType, f.Name, c));
            }
            finally { fillDepth--; }
        }

        static object Make(Type ft, string n, Component owner)
        {
            if (ft == typeof(string)) return "";
            Type element = ft.IsArray ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (element == null) return typeof(Object).IsAssignableFrom(ft) ? MakeOne(ft, n, owner, true) : null;
            bool unity = typeof(Object).IsAssignableFrom(element);
            if (!unity && !element.IsValueType && element != typeof(string) && !element.IsDefined(typeof(SerializableAttribute), false)) return null;
            IList list = ft.IsArray ? Array.CreateInstance(element, unity ? ArrayLength : 0) : (IList)Activator.CreateInstance(ft);
            for (int i = 0; unity && i < ArrayLength; i++)
            {
                Object o = MakeOne(element, n + "[" + i + "]", owner, false);
                if (ft.IsArray) list[i] = o; else list.Add(o);
            }
            return list;
        }

        static Object MakeOne(Type t, string n, Component owner, bool reuse)
        {
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                Object asset = (Object)Activator.CreateInstance(t, true);
                asset.name = n;
                return asset;
            }
            bool app = t.Assembly != typeof(Host).Assembly;
            if (app && reuse)
            {
                Component[] placed = Roots().SelectMany(g => g.GetComponentsInChildren<Component>(true)).Where(c => !c.madeForField && t.IsInstanceOfType(c)).ToArray();
                Component found = placed.FirstOrDefault(c => c.GetType() == t) ?? placed.FirstOrDefault();
                if ((object)found != null) return found;
            }
            if ((app && fillDepth >= MaxDepth) || (t.IsAbstract && !t.IsAssignableFrom(typeof(RectTransform)))) return null;
            Transform child = owner.transform.Find(n);
            if (t == typeof(GameObject)) return child.gameObject;
            if (t.IsAssignableFrom(typeof(RectTransform))) return child;
            bool had = child.gameObject.components.Any(c => !c.destroyed && t.IsInstanceOfType(c));
            Component made = child.gameObject.GetComponent(t);
            if (!had) made.madeForField = true;
            return made;
        }

        // ---- Instantiate: the tree, its components and their fields, references inside pointing at the copies ----
        internal static Object Clone(Object original, Transform parent)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)source == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if ((object)parent != null) root.transform.SetParent(parent, false);
            else { root.isAsset = false; roots.Add(root); Refresh(root); }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, true) { tag = src.tag };
            copy.activeField = src.activeField;
            copy.transform.CopyFrom(src.transform);
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (Component c in src.components.Where(c => !c.destroyed && !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
                if (n is Behaviour nb) nb.enabledField = ((Behaviour)c).enabledField;
                if (n is MonoBehaviour mb) Register(mb);
            }
            foreach (Transform child in src.transform.children.Where(t => !t.destroyed))
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentField = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        // As Unity copies by serializing: the app's serialized fields, and all of the engine components' state.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type k = from.GetType(); k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (k.Assembly == typeof(Host).Assembly || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());   // listeners added by code are not copied
            if (v is Array a)
            {
                Array c = (Array)a.Clone();
                for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
                return c;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) c.Add(Remap(e, map));
                return c;
            }
            return v;
        }

        // ---- Destroy ----
        internal static void DestroyLater(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                DestroyTree(g);
                if ((object)g.transform.parentField != null) g.transform.parentField.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.Where(c => !(c is Transform)).ToList()) DestroyComponent(c);
            foreach (Transform child in g.transform.children.ToList()) DestroyTree(child.gameObject);
            g.destroyed = true;
            g.transform.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Callbacks cb = Of(b.GetType());
                if (b.live) { b.live = false; Call(b, cb.OnDisable, null); }
                Coroutines.Forget(b, true);
                if (b.awoken) Call(b, cb.OnDestroy, null);
                updaters.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- scenes: the load takes effect at the end of the frame ----
        internal static void LoadScene(string name)
        {
            sceneToLoad = name;
        }

        static void LoadNow()
        {
            foreach (GameObject g in Roots()) if (!g.dontDestroy) DestroyNow(g);
            sceneName = sceneToLoad;
            sceneToLoad = null;
            levelLoadTime = Time.time;
        }
    }
}
