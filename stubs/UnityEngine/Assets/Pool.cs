// Stand-in for Unity's UnityEngine.Pool (ObjectPool, CollectionPool, DictionaryPool): only the members this
// project calls. Released objects are kept on a stack and handed out again by Get.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public partial class ObjectPool<T> where T : class
    {
        readonly Stack<T> m_Stack = new Stack<T>();
        readonly Func<T> m_Create;
        readonly Action<T> m_OnGet, m_OnRelease, m_OnDestroy;
        readonly int m_MaxSize;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null, Action<T> actionOnDestroy = null, bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            // collectionCheck and defaultCapacity are ignored: Release always runs its
            // double-release check, whereas Unity runs it only when collectionCheck is true.
            m_Create = createFunc ?? throw new ArgumentNullException(nameof(createFunc));
            m_OnGet = actionOnGet; m_OnRelease = actionOnRelease; m_OnDestroy = actionOnDestroy; m_MaxSize = maxSize;
        }

        public T Get()
        {
            var e = m_Stack.Count == 0 ? m_Create() : m_Stack.Pop();
            m_OnGet?.Invoke(e);
            return e;
        }

        public void Release(T element)
        {
            if (m_Stack.Contains(element)) throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");
            m_OnRelease?.Invoke(element);
            if (m_Stack.Count < m_MaxSize) m_Stack.Push(element); else m_OnDestroy?.Invoke(element);
        }
    }

    public partial class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
    {
        static readonly ObjectPool<TCollection> s_Pool = new ObjectPool<TCollection>(() => new TCollection(), null, l => l.Clear());
        public static TCollection Get() => s_Pool.Get();
        public static void Release(TCollection toRelease) => s_Pool.Release(toRelease);
    }

    public partial class DictionaryPool<TKey, TValue> : CollectionPool<Dictionary<TKey, TValue>, KeyValuePair<TKey, TValue>> { }
}
