/*
 * Binds a name property on UnityEngine.Object for Lua. Reads and writes go through the ObjectNames
 * singleton, and each is bracketed by profiling begin and end samples labelled by direction.
 */
using System;
using UnityEngine;
using LuaInterface;
using SrpEngine;

public class UnityEngine_ObjectReWrap : MonoBehaviour
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(UnityEngine.Object), typeof(System.Object), null);

        L.RegVar("name", get_name, set_name);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_name(IntPtr L)
    {
        object obj = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set name");
            obj = ToLua.ToObject(L, 1);
            ToLua.IsNull(obj);
            // An argument that is not a UnityEngine.Object fails this cast, and the catch reports
            // it to Lua as indexing name on a nil value.
            UnityEngine.Object o = (UnityEngine.Object)obj;
            string arg0 = ToLua.CheckString(L, 2);
            // The write goes to ObjectNames instead of o.name, and get_name reads it back through
            // the same singleton.
            Singleton<ObjectNames>.Instance.SetObjectName(o, arg0);
            ToLuaProfile.AddProfileEndSample();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_name(IntPtr L)
    {
        object obj = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get name");
            obj = ToLua.ToObject(L, 1);
            ToLua.IsNull(obj);
            UnityEngine.Object o = (UnityEngine.Object)obj;
            string ret = Singleton<ObjectNames>.Instance.GetObjectName(o);
            LuaDLL.lua_pushstring(L, ret);
            ToLuaProfile.AddProfileEndSample();
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
        }
    }
}
