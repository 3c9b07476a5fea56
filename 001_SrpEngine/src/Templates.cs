/*
 * Reuses collection instances instead of allocating new ones. ObjectPool keeps released objects on
 * a stack and hands them back on Get, creating one only when the stack is empty. ListPool and
 * LinkedListPool each wrap one static pool per element type, whose release action clears the
 * collection before it is stored. Each object should be released once and not used after release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Events;

namespace SrpEngine
{
    /// <summary>
    /// 对象池，实现复用功能。避免创建、销毁对象。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class ObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_Stack = new Stack<T>();
        private readonly UnityAction<T> m_ActionOnRelease;

        public ObjectPool(UnityAction<T> actionOnRelease)
        {
            m_ActionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            T element;
            if (m_Stack.Count == 0)
            {
                // New objects come from the parameterless constructor only when the pool is empty,
                // and nothing limits the size of the stack.
                element = new T();
            }
            else
            {
                element = m_Stack.Pop();
            }

            return element;
        }

        public void Release(T element)
        {
            // Only the most recently released object is checked, so a double release is logged
            // only when nothing else was released in between; the object is pushed either way.
            if (m_Stack.Count > 0 && ReferenceEquals(m_Stack.Peek(), element))
                Debug.LogError("Internal error. Trying to destroy object that is already released to pool.");

            m_ActionOnRelease?.Invoke(element);
            m_Stack.Push(element);
        }

        public void Clear()
        {
            m_Stack.Clear();
        }
    }

    /// <summary>
    /// 列表复用池。
    /// </summary>
    static class ListPool<T>
    {
        static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(l => l.Clear());

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }

    /// <summary>
    /// 链表复用池。
    /// </summary>
    static class LinkedListPool<T>
    {
        static readonly ObjectPool<LinkedList<T>> s_ListPool = new ObjectPool<LinkedList<T>>(l => l.Clear());

        public static LinkedList<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(LinkedList<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
