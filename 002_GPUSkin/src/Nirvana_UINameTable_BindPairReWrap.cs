/*
 * Exposes the Name string of Nirvana.UINameTable.BindPair to Lua as a read/write property, with no
 * base class or other members registered.
 */
using System;
using UnityEngine;
using Nirvana;
using LuaInterface;
using SrpEngine;

public class Nirvana_UINameTable_BindPairReWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Nirvana.UINameTable.BindPair), null, null);

        L.RegVar("Name", get_Name, set_Name);

        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Name(IntPtr L)
    {
        object obj = null;

        try
        {
            // ToObject does no type check, so a nil or wrong-typed argument fails at the cast
            // below and is reported to Lua as indexing a nil value.
            obj = ToLua.ToObject(L, 1);
            string ret = ((Nirvana.UINameTable.BindPair)obj).Name;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Name on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Name(IntPtr L)
    {
        object obj = null;

        try
        {
            obj = ToLua.ToObject(L, 1);
            Nirvana.UINameTable.BindPair o = (Nirvana.UINameTable.BindPair)obj;
            string arg0 = ToLua.CheckString(L, 2);
            o.Name = arg0;
            // Writes o back into the Lua object at index 1, so the new name is kept even if the
            // cast produced a copy of a value type.
            ToLua.SetBack(L, 1, o);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Name on a nil value");
        }
    }
}
