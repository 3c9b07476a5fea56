// Stand-in for Unity's Object, Component, Behaviour, MonoBehaviour and ScriptableObject: only the members this project
// calls. A destroyed object compares equal to null; Destroy takes effect at the frame's end (PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public partial class Object
    {
        static int s_nextId;
        int m_id = ++s_nextId;
        string m_name = "";
        internal bool m_destroyed, m_destroyPending;
        public HideFlags hideFlags { get; set; }

        public virtual string name { get => m_name; set => m_name = value ?? ""; }
        public int GetInstanceID() => m_id;
        public override int GetHashCode() => m_id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);
        public override string ToString() => $"{name} ({GetType().Name})";

        static bool IsAlive(Object o) => (object)o != null && !o.m_destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xa = IsAlive(x), ya = IsAlive(y);
            if (!xa || !ya) return !xa && !ya;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => IsAlive(exists);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj) || obj.m_destroyPending) return;
            obj.m_destroyPending = true;
            PlayerLoop.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset
            // unless it is true.
            if (IsAlive(obj)) obj.DestroyNow();
        }
        internal virtual void DestroyNow() { m_destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child is handled by flagging its root. Unity instead applies DontDestroyOnLoad
            // only to root GameObjects and warns for others, and it moves them into a separate
            // scene, whereas this stub only sets a flag.
            if (go != null) go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        // Called on the copy made by Instantiate, before the clone is live; stand-in types with containers override it.
        protected internal virtual void OnCloned(Object source) { }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = Clone(original, parent, false, out var go);
            if (go != null) go.transform.SetPositionAndRotation(position, rotation);
            GameObject.Activate(go);
            return clone;
        }
        public static Object Instantiate(Object original) => Instantiate(original, null, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            var clone = Clone(original, parent, instantiateInWorldSpace, out var go);
            GameObject.Activate(go);
            return clone;
        }

        static Object Clone(Object original, Transform parent, bool worldStays, out GameObject cloneGo)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            cloneGo = null;
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowCopy();
                copy.ResetIdentity(original.name + "(Clone)");
                copy.OnCloned(original);
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            cloneGo = GameObject.CloneHierarchy(srcGo, map);
            foreach (var c in map.Values) GameObject.RemapFields(c, map);
            cloneGo.name = srcGo.name + "(Clone)";
            if (parent != null) cloneGo.transform.SetParent(parent, worldStays);
            return map[original];
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
        internal void ResetIdentity(string newName)
        {
            m_id = ++s_nextId;
            m_destroyed = m_destroyPending = false;
            m_name = newName;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var list = new List<T>();
            foreach (var o in FindObjectsOfType(typeof(T), includeInactive)) list.Add((T)o);
            return list.ToArray();
        }
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (var go in GameObject.s_all.ToArray())
            {
                if (!go || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.m_components)
                    if (c && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public partial class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public override string name { get => m_gameObject != null ? m_gameObject.name : base.name; set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
        public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => m_gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => m_gameObject.GetComponentsInChildren(results);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
        /// <summary>
        /// includeInactive is ignored in this stub, and inactive parents are always searched.
        /// </summary>
        public T GetComponentInParent<T>(bool includeInactive) => m_gameObject.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            if (this is Transform) { m_gameObject?.DestroyNow(); return; }
            if (m_gameObject != null) m_gameObject.RemoveComponent(this);
            base.DestroyNow();
        }
    }

    public partial class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_gameObject != null && m_gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.m_awoken)
                    Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();


        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && !(m_gameObject != null && m_gameObject.activeInHierarchy))
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_coroutines.Add(c);
            PlayerLoop.StartCoroutine(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Lifecycle.Find(GetType(), methodName);
            // A missing method gives null silently in this stub; Unity logs an error that the
            // coroutine couldn't be started.
            return m != null ? StartCoroutine((IEnumerator)m.Invoke(this, null)) : null;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        // Stops the coroutines that StartCoroutine(methodName) started from that iterator method.
        public void StopCoroutine(string methodName)
        {
            // Matching is done on the type name of each running iterator. A coroutine started
            // through StartCoroutine(IEnumerator) from that method also stops here, which Unity
            // does not do.
            foreach (var c in m_coroutines.ToArray()) if (c.m_root.GetType().Name.StartsWith("<" + methodName + ">")) c.Stop();
        }
        public void StopAllCoroutines() { foreach (var c in m_coroutines.ToArray()) c.Stop(); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);

    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }
        internal override void DestroyNow()
        {
            Lifecycle.Call(this, "OnDisable");
            Lifecycle.Call(this, "OnDestroy");
            base.DestroyNow();
        }
    }

    // Finds and calls Unity's message methods (Awake, Start, Update ...) on scripts, logging what they throw.
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_cache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_cache[(type, name)] = m;
        }


        internal static void Call(Object o, string name)
        {
            var m = Find(o.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(o, null);
                // Any message method that returns IEnumerator runs as a coroutine here. Unity does
                // this for Start, but not for Awake or Update.
                if (r is IEnumerator e && o is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, o); }
        }
    }
}
