/*
 * Exposes three ActorAnimController methods to Lua through tolua. Register declares the class with
 * MonoBehaviour as its base and binds each name to a static callback. Each callback reads the
 * controller from Lua stack slot 1 and its arguments from the slots after it. It then calls the
 * method, pushes any result and returns how many values it pushed.
 */
using LuaInterface;
using System;

public class ActorAnimControllerWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(ActorAnimController), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("SetAnimatorIsAlwaysAnimate", SetAnimatorIsAlwaysAnimate);
        L.RegFunction("PreActiveClip", PreActiveClip);
        L.RegFunction("GetAnimationClipLength", GetAnimationClipLength);
        L.EndClass();
    }

    /// <summary>
    /// Expects the controller plus one boolean, so the count check is for 2. A wrong count or
    /// argument type throws, and the catch turns the exception into a Lua error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetAnimatorIsAlwaysAnimate(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:SetAnimatorIsAlwaysAnimate");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:SetAnimatorIsAlwaysAnimate");
            ActorAnimController obj = (ActorAnimController)ToLua.CheckObject<ActorAnimController>(L, 1);

            ToLua.IsNull(obj);
            bool isAlways = LuaDLL.luaL_checkboolean(L, 2);

            obj.SetAnimatorIsAlwaysAnimate(isAlways);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PreActiveClip(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:PreActiveClip");
            ToLua.CheckArgsCount(L, 4);
            ToLuaProfile.AddProfileEndSample("l2c:PreActiveClip");
            ActorAnimController obj = (ActorAnimController)ToLua.CheckObject<ActorAnimController>(L, 1);

            ToLua.IsNull(obj);
            string bundleName = ToLua.CheckString(L, 2);
            bool isLoop = LuaDLL.luaL_checkboolean(L, 3);
            // The fourth argument must convert to a no-argument Action, which is passed on as
            // activeCb.
            Action activeCb = (Action)ToLua.CheckDelegate<Action>(L, 4);

            obj.PreActiveClip(bundleName, isLoop, activeCb);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetAnimationClipLength(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:GetAnimationClipLength");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:GetAnimationClipLength");
            ActorAnimController obj = (ActorAnimController)ToLua.CheckObject<ActorAnimController>(L, 1);

            ToLua.IsNull(obj);
            // The clip must be a UnityEngine.AnimationClip, and the check throws otherwise.
            UnityEngine.AnimationClip clip = (UnityEngine.AnimationClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationClip));
            float o = obj.GetAnimationClipLength(clip);
            // The float length becomes a Lua number, and returning 1 tells Lua that one result is
            // on the stack.
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
