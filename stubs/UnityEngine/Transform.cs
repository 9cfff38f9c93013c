// Stands in for Unity's engine: Transform and RectTransform (hierarchy, sibling order, position, rotation, scale, UI size).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentField; } set { SetParent(value); } }
        public Transform root { get { return (object)parentField == null ? this : parentField.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && p == parentField) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            if ((object)parentField != null) parentField.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentField = p;
            if ((object)p != null) p.children.Add(this);
            else { gameObject.isAsset = false; Host.roots.Add(gameObject); }
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Host.Refresh(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            // On a root object this returns without doing anything, whereas Unity reorders root
            // objects within the scene.
            if ((object)parentField == null) return;
            parentField.children.Remove(this);
            parentField.children.Insert(Mathf.Clamp(index, 0, parentField.children.Count), this);
        }

        // The scene held whatever a script looks for: each missing child on the path is made blank.
        public Transform Find(string n)
        {
            // Unity returns null when a path matches no child; here every part of the path is
            // completed, so the result is never null.
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform child = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if ((object)child == null)
                {
                    child = new GameObject(part, true).transform;
                    child.parentField = t;
                    t.children.Add(child);
                }
                t = child;
            }
            return t;
        }

        public Vector3 position
        {
            get { return (object)parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = (object)parentField == null ? value : parentField.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = (object)parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return (object)parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return (object)parentField == null ? v : parentField.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * (((object)parentField == null ? p : parentField.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
        }
    }

    // Every object of the stand-in carries a RectTransform, so UI and 3D objects alike can be sized.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// A plain stored value that nothing else reads or updates, whereas Unity derives offsetMax
        /// from the anchors, pivot, anchoredPosition and sizeDelta.
        /// </summary>
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// Takes sizeDelta as the full size and centres the rectangle, for example a sizeDelta of
        /// (100, 40) gives (-50, -20, 100, 40); Unity's rect also depends on the anchors and the
        /// pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            RectTransform r = (RectTransform)t;
            sizeDelta = r.sizeDelta; offsetMax = r.offsetMax;
        }
    }
}
