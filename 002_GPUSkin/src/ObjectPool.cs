/*
 * Recycles instances through a stack. Get pops a stored instance or constructs a new T, and
 * Release runs the release callback, such as clearing, before pushing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

internal class ObjectPool<T> where T : new()
{
    private readonly Stack<T> m_Stack = new Stack<T>();
    private readonly UnityAction<T> m_ActionOnRelease;

    private int newCount;

    public ObjectPool(UnityAction<T> actionOnRelease)
    {
        m_ActionOnRelease = actionOnRelease;
    }

    public T Get()
    {
        newCount++;
        return m_Stack.Count == 0 ? new T() : m_Stack.Pop();
    }

    public void Release(T element)
    {
        // Only the top of the stack is compared, so this detects the same element being released
        // twice in a row.
        if (m_Stack.Count > 0 && ReferenceEquals(m_Stack.Peek(), element))
            Debug.LogError("Internal error. Trying to destroy object that is already released to pool.");
        if (m_ActionOnRelease != null)
            m_ActionOnRelease(element);
        m_Stack.Push(element);
        newCount--;
    }
}
