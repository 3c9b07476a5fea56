/*
 * Keeps one static pool of List<T> per element type. Release clears a list before storing it for
 * the next Get, so callers must drop their references after releasing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


internal static class ListPool<T>
{
    // Object pool to avoid allocations.
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(l => l.Clear());

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
