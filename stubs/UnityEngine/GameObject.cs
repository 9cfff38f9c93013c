// Stands in for Unity's engine: GameObject, a named node of the scene carrying components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true;
        internal bool isAsset;      // a parentless object outside the scene (a loaded prefab)
        internal bool dontDestroy;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        // outsideScene: a prefab, or an object that is given a parent at once.
        internal GameObject(string name, bool outsideScene)
        {
            this.name = name;
            isAsset = outsideScene;
            // Every object here gets a RectTransform, while Unity gives a plain new GameObject an
            // ordinary Transform.
            _transform = new RectTransform();
            _transform.gameObject = this;
            components.Add(_transform);
            if (!outsideScene) Host.roots.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return activeField; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeField) return false;
                Transform p = _transform.parent;
                return (object)p != null ? p.gameObject.activeInHierarchy : !isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (activeField == value || destroyed) return;
            activeField = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                GetComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        // The scene held a component that no code adds: a missing concrete one is added on request.
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            if (destroyed) return null;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
            // Where Unity's GetComponent returns null for a component the object lacks, this adds
            // one and returns it. For a class with RequireComponent, AddComponent calls
            // GetComponent for each required type, so those are added first.
            return AddComponent(type);
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type) { return Collect(type, false).ToArray(); }

        List<Component> Collect(Type type, bool includeInactive, List<Component> into = null)
        {
            into = into ?? new List<Component>();
            if (destroyed || !(includeInactive || activeInHierarchy)) return into;
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) into.Add(c);
            foreach (Transform child in _transform.children.ToArray())
                child.gameObject.Collect(type, includeInactive, into);
            return into;
        }

        public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
        public T[] GetComponentsInParent<T>()
        {
            List<T> found = new List<T>();
            for (Transform t = _transform; (object)t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                    found.AddRange(t.gameObject.components.Where(c => !c.destroyed && c is T).Cast<T>());
            return found.ToArray();
        }

        // By name, or by path from a root, among active objects; unlike Transform.Find it makes nothing.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Host.Roots())
            {
                if (parts.Length == 1)
                {
                    GameObject g = FindByName(root, name);
                    if ((object)g != null) return g;
                    continue;
                }
                if (root.name != parts[0] || !root.activeInHierarchy) continue;
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && (object)t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == parts[i] && !c.destroyed);
                if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static GameObject FindByName(GameObject g, string name)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == name) return g;
            foreach (Transform child in g._transform.children)
            {
                GameObject found = FindByName(child.gameObject, name);
                if ((object)found != null) return found;
            }
            return null;
        }

        // Calls the named method (found by name, private ones too) on every script of this object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                {
                    if (b.destroyed) continue;
                    MethodInfo m = Host.FindMethod(b.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    Host.Call(b, m, value);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
