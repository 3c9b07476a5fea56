// Stand-in for Unity's GameObject: only the members this project calls. Components get Awake, then OnEnable when
// active; SetActive runs OnEnable/OnDisable down the hierarchy; Instantiate clones children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_dontDestroyOnLoad;
        bool m_activeSelf = true;
        Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = components != null && components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(m_transform);
            s_all.Add(this);
            if (components != null)
                foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any number is accepted in this stub; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted in this stub, unlike Unity, which throws for a tag not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) OnHierarchyActiveChanged(!was);
        }

        // Runs Awake/OnEnable or OnDisable on every object below whose activeInHierarchy changed.
        internal void OnHierarchyActiveChanged(bool nowActive)
        {
            if (nowActive) Activate(this);
            else
            {
                foreach (var go in Hierarchy(this))
                    foreach (var c in go.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken)
                        {
                            mb.StopAllCoroutines();
                            if (mb.enabled) Lifecycle.Call(mb, "OnDisable");
                        }
            }
        }

        internal static void Activate(GameObject root)
        {
            if (root == null || !root.activeInHierarchy) return;
            foreach (var go in Hierarchy(root))
            {
                if (!go.m_activeSelf) continue;
                foreach (var c in go.m_components.ToArray()) Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c || c.m_gameObject == null || !c.m_gameObject.activeInHierarchy) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Lifecycle.Call(mb, "Awake");
                if (!mb || !mb.m_gameObject.activeInHierarchy) return;
            }
            if (mb.enabled) Lifecycle.Call(mb, "OnEnable");
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.m_transform.m_children.ToArray())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        void Attach(Component c) { c.m_gameObject = this; m_components.Add(c); }
        internal void RemoveComponent(Component c) => m_components.Remove(c);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null && !t.IsAbstract) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            if (c is Transform t2)
            {
                if (m_transform is RectTransform || !(t2 is RectTransform)) return m_transform;
                m_transform.MoveTo(t2);
                m_components[0] = t2;
                t2.m_gameObject = this;
                m_transform = t2;
                return t2;
            }
            Attach(c);
            Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (c is T t && c) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_components) if (c is T t && c) results.Add(t);
        }

        IEnumerable<Component> InChildren(bool includeInactive)
        {
            foreach (var go in Hierarchy(this))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (var c in go.m_components) if (c) yield return c;
            }
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { foreach (var c in InChildren(includeInactive)) if (c is T t) return t; return default; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => InChildren(includeInactive).OfType<T>().ToArray();
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(InChildren(includeInactive).OfType<T>()); }
        /// <summary>
        /// Inactive parents are searched as well in this stub; Unity's GetComponentInParent() skips
        /// components on inactive GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = m_transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public static GameObject Find(string name)
        {
            foreach (var go in s_all)
            {
                if (!go || !go.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    if (go.m_transform.parent != null) continue;
                    var path = name.TrimStart('/');
                    int i = path.IndexOf('/');
                    if (path.Substring(0, i) == go.name) { var f = go.m_transform.Find(path.Substring(i + 1)); if (f != null && f.gameObject.activeInHierarchy) return f.gameObject; }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (activeInHierarchy)
            {
                m_activeSelf = false;
                OnHierarchyActiveChanged(false);
            }
            foreach (var child in m_transform.m_children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_awoken) Lifecycle.Call(mb, "OnDestroy");
                c.m_destroyed = true;
            }
            m_transform.SetParentRaw(null);
            s_all.Remove(this);
            base.DestroyNow();
        }

        /// <summary>
        /// Components are copied with MemberwiseClone, so serialized and non-serialized fields
        /// alike carry over. Reference fields other than Objects, reference-type arrays, Lists and
        /// UnityEvents stay shared with the original, whereas Unity's Instantiate copies serialized
        /// data.
        /// </summary>
        internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, hideFlags = src.hideFlags };
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            var st = src.m_transform;
            if (st is RectTransform) go.AddComponent(typeof(RectTransform));
            go.m_transform.CopyLocal(st);
            map[st] = go.m_transform;
            foreach (var c in src.m_components)
            {
                if (c is Transform || !c) continue;
                var copy = (Component)c.ShallowCopy();
                copy.ResetIdentity(null);
                if (copy is MonoBehaviour mb) { mb.m_awoken = mb.m_started = false; mb.m_coroutines.Clear(); }
                copy.m_gameObject = go;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.m_children)
                CloneHierarchy(child.gameObject, map).m_transform.SetParentRaw(go.m_transform);
            return go;
        }

        // Points the copied components' references into the source hierarchy at their clones; each UnityEvent is the
        // clone's own, without the listeners added to the original at run time.
        internal static void RemapFields(Object clone, Dictionary<Object, Object> map)
        {
            if (!(clone is Component) || clone is Transform) return;
            for (var t = clone.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(clone);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(clone, n); }
                    else if (v is UnityEngine.Events.UnityEventBase) f.SetValue(clone, Activator.CreateInstance(v.GetType()));
                    else if (v is Array a && !f.FieldType.GetElementType().IsValueType)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var m)) na.SetValue(m, i);
                        f.SetValue(clone, na);
                    }
                    else if (v is IList l && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var nl = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(clone, nl);
                    }
                }
            clone.OnCloned(null);
        }
    }
}
