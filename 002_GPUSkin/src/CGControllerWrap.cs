/*
 * Exposes CGController to Lua as a class whose methods and Camera field are reached through static
 * stack callbacks, with MonoBehaviour declared as its Lua base type. Register must run once
 * against a LuaState to bind each Lua name to its callback. After that, every Lua call enters a
 * callback that reads the controller from stack slot 1, converts the remaining slots into C#
 * arguments, forwards them to the controller and pushes any result back. Each callback returns how
 * many values it left on the Lua stack, and any C# exception becomes a Lua error instead of
 * crossing into native code.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Playables;

public class CGControllerWrap
{
    /// <summary>
    /// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
    /// attaches to the CGController table. The Camera name gets a getter and setter pair, so
    /// reading or assigning it from Lua runs get_Camera or set_Camera.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(CGController), typeof(MonoBehaviour), null);
        L.RegFunction("SetOperaBtnCallback", new LuaCSFunction(SetOperaBtnCallback));
        L.RegFunction("AddActor", new LuaCSFunction(AddActor));
        L.RegFunction("SetTrackMute", new LuaCSFunction(SetTrackMute));
        L.RegFunction("SetPlayEndCallback", new LuaCSFunction(SetPlayEndCallback));
        L.RegFunction("Play", new LuaCSFunction(Play));
        L.RegFunction("Stop", new LuaCSFunction(Stop));
        L.RegFunction("GetPlayableDirector", new LuaCSFunction(GetPlayableDirector));
        L.RegVar("Camera", new LuaCSFunction(get_Camera), new LuaCSFunction(set_Camera));
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks this static method as an entry point called from native Lua code, which
    /// ahead-of-time compiled platforms need. It expects the controller, an int and a function, and
    /// a Lua number such as 2.9 is truncated to 2 by the int cast.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetOperaBtnCallback(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:SetOperaBtnCallback");
            // Raises a Lua error unless exactly three stack values are present, the controller
            // plus two arguments, so extra or missing arguments never reach the controller.
            ToLua.CheckArgsCount(L, 3);
            ToLuaProfile.AddProfileEndSample("l2c:SetOperaBtnCallback");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            // CheckDelegate wraps the Lua function as an Action<int> so the controller can call
            // back into Lua later with an int.
            Action<int> arg1 = (Action<int>)ToLua.CheckDelegate<Action<int>>(L, 3);
            obj.SetOperaBtnCallback(arg0, arg1);
            // Zero tells Lua that this call returns nothing.
            return 0;
        }
        catch (Exception e)
        {
            // Turns a C# exception thrown by a conversion or by the controller into a Lua error on
            // this state.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddActor(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddActor");
            ToLua.CheckArgsCount(L, 3);
            ToLuaProfile.AddProfileEndSample("l2c:AddActor");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            GameObject arg0 = (GameObject)ToLua.CheckObject(L, 2, -1668520512);
            string arg1 = ToLua.CheckString(L, 3);
            // The boolean result is pushed as the call's single Lua return value, which is why the
            // method returns 1.
            bool ret = obj.AddActor(arg0, arg1);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetTrackMute(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:SetTrackMute");
            ToLua.CheckArgsCount(L, 3);
            ToLuaProfile.AddProfileEndSample("l2c:SetTrackMute");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            string arg0 = ToLua.CheckString(L, 2);
            // Slot 3 is read as a Lua boolean, and the track name from slot 2 is forwarded
            // unchanged.
            bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
            obj.SetTrackMute(arg0, arg1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetPlayEndCallback(IntPtr L)
    {
        try
        {
            // Dispatches on the argument count instead of calling CheckArgsCount because the end
            // callback is optional: a count of one means only the controller was given.
            int count = LuaDLL.lua_gettop(L);

            if (count == 1)
            {
                CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
                ToLua.IsNull(obj);
                // With no callback supplied, null is forwarded in its place.
                obj.SetPlayEndCallback(null);
                return 0;
            }

            if (count == 2)
            {
                CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
                ToLua.IsNull(obj);
                Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
                obj.SetPlayEndCallback(arg0);
                return 0;
            }

            // Any count other than one or two, including zero, raises a Lua error that names the
            // method.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: CGController.SetPlayEndCallback");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Play(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Play");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Play");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            obj.Play();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Stop(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Stop");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Stop");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            obj.Stop();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPlayableDirector(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:GetPlayableDirector");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:GetPlayableDirector");
            CGController obj = (CGController)ToLua.CheckObject(L, 1, -969999336);
            ToLua.IsNull(obj);
            PlayableDirector ret = obj.GetPlayableDirector();
            // The cast selects ToLua's Push overload for Unity objects, and the single pushed
            // value is reported by returning 1.
            ToLua.Push(L, (UnityEngine.Object)ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Camera(IntPtr L)
    {
        // Declared outside the try so that the catch can hand the possibly null target to
        // toluaL_exception together with the nil-index message.
        object o = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get CGController.Camera");
            // ToObject reads slot 1 without a type check, so a value that is not a CGController
            // fails at the cast below and lands in the catch.
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            Transform ret = ((CGController)o).Camera;
            ToLua.Push(L, (UnityEngine.Object)ret);
            ToLuaProfile.AddProfileEndSample("l2c:get CGController.Camera");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Camera on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Camera(IntPtr L)
    {
        object o = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set CGController Camera");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            CGController obj = (CGController)o;
            // The new value must be a Transform in slot 2, while slot 1 holds the controller whose
            // field is replaced.
            Transform arg0 = (Transform)ToLua.CheckObject<Transform>(L, 2);
            obj.Camera = arg0;
            ToLuaProfile.AddProfileEndSample("l2c:set CGController Camera");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index Camera on a nil value");
        }
    }
}
