/*
 * Registers a Lua binding for Nirvana.UINameTable, with MonoBehaviour as its base. It exposes only
 * Find, which looks up a GameObject by a string and returns it to Lua.
 */
using System;
using UnityEngine;
using Nirvana;
using LuaInterface;
using SrpEngine;

public class Nirvana_UINameTableReWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Nirvana.UINameTable), typeof(UnityEngine.MonoBehaviour), null);

        L.RegFunction("Find", Find);

        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Find(IntPtr L)
    {
        try
        {
            // Lua calls this as table:Find(name), so the stack must hold exactly the instance and
            // the string; any other count raises a Lua error.
            ToLua.CheckArgsCount(L, 2);
            Nirvana.UINameTable obj = (Nirvana.UINameTable)ToLua.CheckObject(L, 1, typeof(Nirvana.UINameTable));
            string arg0 = ToLua.CheckString(L, 2);
            UnityEngine.GameObject o = obj.Find(arg0);
            ToLua.PushSealed(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
