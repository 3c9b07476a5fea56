/*
 * Exposes Nirvana.EffectControl to Lua through tolua. Register builds the Lua class table and maps
 * each Lua-visible name to one of the static callbacks below. Each callback reads the effect from
 * Lua stack slot 1, converts any further argument, forwards the call to the component, and returns
 * how many values it pushed. Register must run on a LuaState before scripts touch these members.
 * Each method callback turns any .NET exception into a Lua error, and the property callbacks do
 * the same through their catch blocks.
 */
using System;
using LuaInterface;

public class Nirvana_EffectControlWrap
{
    /// <summary>
    /// BeginClass must come first and EndClass last. The strings registered in between are the
    /// names Lua sees, so renaming a C# method does not change its Lua name unless the string is
    /// edited too.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(global::Nirvana.EffectControl), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("WaitFinsh", WaitFinsh);
        L.RegFunction("Play", Play);
        L.RegFunction("Pause", Pause);
        L.RegFunction("Resume", Resume);
        L.RegFunction("Stop", Stop);
        L.RegFunction("Reset", Reset);
        // PlaybackSpeed is registered as a variable rather than a function, so Lua reads and
        // writes it with field syntax, such as effect.PlaybackSpeed = 2, and tolua routes that
        // access to the getter and setter below.
        L.RegVar("PlaybackSpeed", get_PlaybackSpeed, set_PlaybackSpeed);
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets ahead-of-time compiled builds call this static method from native Lua
    /// code. Every wrapper here follows the same shape: count check, object fetch, argument
    /// conversion, forwarded call, and result count.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int WaitFinsh(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:WaitFinsh");
            // A call such as effect:WaitFinsh(cb) puts the effect in slot 1 and the callback in
            // slot 2, so any other argument count is rejected before the object is fetched.
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:WaitFinsh");
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            // CheckDelegate turns the Lua value in slot 2 into a System.Action that the effect can
            // invoke later from C#.
            System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
            self.WaitFinsh(arg0);
            return 0;
        }
        catch(Exception e)
        {
            // Converting the exception into a Lua error keeps it from unwinding through the native
            // Lua runtime, which cannot handle a .NET exception.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Play(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Play");
            // Play takes only the receiver, so a call such as effect:Play(1) fails this count
            // check.
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Play");
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            self.Play();
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Pause(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Pause");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Pause");
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            self.Pause();
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Resume(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Resume");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Resume");
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            self.Resume();
            return 0;
        }
        catch(Exception e)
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
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            self.Stop();
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Reset(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:Reset");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:Reset");
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)ToLua.CheckObject(L, 1, -187894809);
            ToLua.IsNull(self);
            self.Reset();
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_PlaybackSpeed(IntPtr L)
    {
        // o is declared outside the try so the catch can pass whatever was fetched, possibly null,
        // to the error report together with the nil-index message.
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.EffectControl.PlaybackSpeed");
            // ToObject does no type check. If slot 1 holds anything other than an EffectControl,
            // the cast below throws an InvalidCastException, which the catch then reports.
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)o;
            float ret = self.PlaybackSpeed;
            // The float is pushed as a Lua number, and the returned 1 tells Lua that one result is
            // on the stack. For example, a speed of 0.5 reads back as 0.5.
            LuaDLL.lua_pushnumber(L, ret);
            // Here the profiler sample spans the whole property read, unlike the method wrappers,
            // whose sample closes right after the argument count check.
            ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.EffectControl.PlaybackSpeed");
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlaybackSpeed on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_PlaybackSpeed(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.EffectControl PlaybackSpeed");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            global::Nirvana.EffectControl self = (global::Nirvana.EffectControl)o;
            // luaL_checknumber raises a Lua error if slot 2 is not a number. The double is then
            // narrowed to float, so the stored speed keeps only float precision.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.PlaybackSpeed = arg0;
            ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.EffectControl PlaybackSpeed");
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlaybackSpeed on a nil value");
        }
    }
}
