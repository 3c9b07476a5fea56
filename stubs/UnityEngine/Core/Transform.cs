// Stand-in for Unity's Transform: the hierarchy, Find, local and world position, rotation and scale; only the members
// this project calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public bool hasChanged { get; set; } = true;
        public Vector3 localPosition { get => m_localPosition; set { m_localPosition = value; hasChanged = true; } }
        public Quaternion localRotation { get => m_localRotation; set { m_localRotation = value; hasChanged = true; } }
        public Vector3 localScale { get => m_localScale; set { m_localScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition;
            set => localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation;
            set => localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies local scales component by component and ignores rotation, so it differs from
        /// Unity's matrix-derived value under a rotated parent with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_localScale) : m_localScale;
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent != null ? m_parent.localToWorldMatrix * m : m;
            }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }
        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation) { this.localPosition = localPosition; this.localRotation = localRotation; }
        public void GetLocalPositionAndRotation(out Vector3 localPosition, out Quaternion localRotation) { localPosition = m_localPosition; localRotation = m_localRotation; }

        public Vector3 TransformPoint(Vector3 position)
        {
            var v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, position);
            return m_parent != null ? m_parent.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var q = m_parent != null ? m_parent.InverseTransformPoint(position) : position;
            return Divide(Quaternion.Inverse(m_localRotation) * (q - m_localPosition), m_localScale);
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation, Transform relativeTo) => position += relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(float x, float y, float z, Transform relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Rotate(Vector3 axis, float angle) => localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(axis, angle);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public Transform parent { get => m_parent; set => SetParent(value); }
        public Transform root => m_parent != null ? m_parent.root : this;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        /// <summary>
        /// Enumerates a copy of the child list taken when the loop starts; Unity's enumerator reads
        /// the live children by index, so reparenting inside a loop behaves differently.
        /// </summary>
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);
        /// <summary>
        /// Nothing here stops a transform from becoming its own ancestor, whereas Unity refuses
        /// such a parent; such a cycle would make root and position recurse without end.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_parent) return;
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                var ps = parent != null ? parent.lossyScale : Vector3.one;
                localScale = Divide(s, ps);
            }
            if (wasActive != go.activeInHierarchy) go.OnHierarchyActiveChanged(!wasActive);
        }
        internal void SetParentRaw(Transform parent)
        {
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            hasChanged = true;
        }

        /// <summary>
        /// A transform without a parent always reports 0 here; Unity returns its place among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => m_parent != null ? m_parent.m_children.IndexOf(this) : 0;
        public void SetSiblingIndex(int index)
        {
            // Root transforms are left in place here, while Unity reorders them among the scene
            // roots.
            if (m_parent == null) return;
            var l = m_parent.m_children;
            l.Remove(this);
            l.Insert(Mathf.Clamp(index, 0, l.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.m_children) if (c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        internal void CopyLocal(Transform src)
        {
            m_localPosition = src.m_localPosition;
            m_localRotation = src.m_localRotation;
            m_localScale = src.m_localScale;
            CopyFrom(src);
        }
        // A RectTransform copies its own layout values here.
        protected virtual void CopyFrom(Transform src) { }

        // Hands this transform's place in the hierarchy to the one that replaces it (AddComponent<RectTransform>).
        internal void MoveTo(Transform t)
        {
            t.CopyLocal(this);
            if (m_parent != null) { int i = m_parent.m_children.IndexOf(this); m_parent.m_children[i] = t; t.m_parent = m_parent; }
            foreach (var c in m_children) { c.m_parent = t; t.m_children.Add(c); }
            m_children.Clear();
            m_parent = null;
        }
    }

    public partial class RectTransform : Transform { }
}
