// Stands in for Unity's engine: the base of every engine object, with Unity's "fake null" for destroyed objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public string name
        {
            get { Component c = this as Component; return (object)c != null ? c.gameObject.name : _name; }
            set { Component c = this as Component; if ((object)c != null) c.gameObject.name = value; else _name = value; }
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        /// <summary>
        /// Equals compares references only, so a destroyed object does not Equals null here, unlike
        /// Unity, whose Equals treats a destroyed object as null, as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null) Host.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if ((object)obj != null) Host.DestroyNow(obj); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored here, so assets are destroyed either way;
        /// Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Host.Clone(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent); }

        // Active objects only, as in Unity.
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Host.Roots())
                foreach (Component c in root.GetComponentsInChildren(type))
                    return c;
            return null;
        }

        internal Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
    }
}
