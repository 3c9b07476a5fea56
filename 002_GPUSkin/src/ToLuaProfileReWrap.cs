/*
 * Binds ToLuaProfile to Lua with a constructor New, AddProfileBeginSample taking one string,
 * AddProfileEndSample taking no arguments, and __tostring. Each wrapper checks the Lua argument
 * count before forwarding to the static C# method. Any C# exception is turned into a Lua error
 * through toluaL_exception.
 */
using System;
using UnityEngine;
using Nirvana;
using LuaInterface;
using SrpEngine;

public class ToLuaProfileReWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(ToLuaProfile), typeof(object), null);

        L.RegFunction("AddProfileBeginSample", AddProfileBeginSample);
        L.RegFunction("AddProfileEndSample", AddProfileEndSample);
        L.RegFunction("New", _CreateToLuaProfile);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateToLuaProfile(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Only New() with no arguments builds an instance; New(x) with any argument is
            // rejected with a Lua error instead of ignoring the extras.
            if (count == 0)
            {
                ToLuaProfile obj = new ToLuaProfile();
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ToLuaProfile.New");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddProfileBeginSample(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            string arg0 = ToLua.CheckString(L, 1);
            ToLuaProfile.AddProfileBeginSample(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddProfileEndSample(IntPtr L)
    {
        try
        {
            // Exactly zero arguments are allowed, which selects the parameterless overload, so the
            // string overload of AddProfileEndSample cannot be reached from Lua.
            ToLua.CheckArgsCount(L, 0);
            ToLuaProfile.AddProfileEndSample();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
