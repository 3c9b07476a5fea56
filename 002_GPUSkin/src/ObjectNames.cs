/*
 * Registry of object names for Lua and the render-order groups: SetObjectName names the object and
 * keeps the name here, so later reads need not ask the engine; GetObjectName returns the kept name,
 * or the object's own name when none was set. Entries go away with their objects.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ObjectNames
{
    private readonly ConditionalWeakTable<Object, string> names = new ConditionalWeakTable<Object, string>();

    public void SetObjectName(Object obj, string name)
    {
        if (obj == null) return;
        obj.name = name;
        names.AddOrUpdate(obj, name);
    }

    public string GetObjectName(Object obj)
    {
        if (obj == null) return null;
        string name;
        return names.TryGetValue(obj, out name) ? name : obj.name;
    }
}
