/*
 * Exposes ActorAttachEffect to Lua. It binds two methods that play and stop the effect, an
 * EffectAsset property that can be read and written, and three write-only properties for the
 * attach transform, position and scale. Method callbacks check the argument count and the object
 * type in slot 1. Property callbacks read the object from slot 1 and, for setters, the new value
 * from slot 2. Every callback catches exceptions and raises them as Lua errors, so script sees a
 * Lua error instead of a C# exception.
 */
using LuaInterface;
using System;

public class ActorAttachEffectWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(ActorAttachEffect), typeof(UnityEngine.MonoBehaviour), null);
        L.RegFunction("PlayEffect", PlayEffect);
        L.RegFunction("StopEffect", StopEffect);
        // Both a getter and a setter are given, so Lua can read and assign EffectAsset.
        L.RegVar("EffectAsset", get_EffectAsset, set_EffectAsset);
        // A null getter leaves these three properties write-only from Lua.
        L.RegVar("AttachTransform", null, set_AttachTransform);
        L.RegVar("SetPosition", null, set_SetPosition);
        L.RegVar("Scale", null, set_Scale);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PlayEffect(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:PlayEffect");
            // Only the object itself is passed, as in obj:PlayEffect() in Lua, so the count is 1.
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:PlayEffect");
            ActorAttachEffect obj = (ActorAttachEffect)ToLua.CheckObject(L, 1, typeof(ActorAttachEffect));

            ToLua.IsNull(obj);
            obj.PlayEffect();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int StopEffect(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:StopEffect");
            ToLua.CheckArgsCount(L, 1);
            ToLuaProfile.AddProfileEndSample("l2c:StopEffect");
            ActorAttachEffect obj = (ActorAttachEffect)ToLua.CheckObject(L, 1, typeof(ActorAttachEffect));

            ToLua.IsNull(obj);
            obj.StopEffect();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_EffectAsset(IntPtr L)
    {
        // Declared outside the try so that the catch can pass the object, which may be null, to
        // the error report.
        object result = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get ActorAttachEffect.EffectAsset");
            // The cast below is what enforces the ActorAttachEffect type, and a mismatch throws
            // and is reported through the catch.
            result = ToLua.ToObject(L, 1);
            ToLua.IsNull(result);

            Nirvana.AssetID EffectAsset = ((ActorAttachEffect)result).EffectAsset;

            // The AssetID is pushed as a single Lua value, which is why the callback returns 1.
            ToLua.PushValue(L, EffectAsset);
            ToLuaProfile.AddProfileEndSample("l2c:get ActorAttachEffect.EffectAsset");
            return 1;
        }
        catch (Exception e)
        {
            // The object and a nil-index message are handed to tolua to build the Lua error.
            return LuaDLL.toluaL_exception(L, e, result, "attempt to index EffectAsset on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_EffectAsset(IntPtr L)
    {
        object result = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set ActorAttachEffect EffectAsset");
            result = ToLua.ToObject(L, 1);
            // Setters return 0 because they push nothing back to Lua.
            ToLua.IsNull(result);
            ActorAttachEffect EffectAsset = ((ActorAttachEffect)result);

            // StackTraits checks that slot 2 holds an AssetID value and throws otherwise.
            Nirvana.AssetID v = StackTraits<Nirvana.AssetID>.Check(L, 2);
            EffectAsset.EffectAsset = v;
            ToLuaProfile.AddProfileEndSample("l2c:set ActorAttachEffect EffectAsset");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, result, "attempt to index EffectAsset on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_AttachTransform(IntPtr L)
    {
        object result = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set ActorAttachEffect AttachTransform");
            result = ToLua.ToObject(L, 1);
            ToLua.IsNull(result);
            ActorAttachEffect AttachTransform = ((ActorAttachEffect)result);

            // Slot 2 must hold a UnityEngine.Transform.
            UnityEngine.Transform v = (UnityEngine.Transform)ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
            AttachTransform.AttachTransform = v;
            ToLuaProfile.AddProfileEndSample("l2c:set ActorAttachEffect AttachTransform");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, result, "attempt to index AttachTransform on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_SetPosition(IntPtr L)
    {
        object result = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set ActorAttachEffect SetPosition");
            result = ToLua.ToObject(L, 1);
            ToLua.IsNull(result);
            ActorAttachEffect SetPosition = ((ActorAttachEffect)result);

            // The Lua value in slot 2 is converted to a Vector3 and assigned as the position.
            UnityEngine.Vector3 v = ToLua.ToVector3(L, 2);
            SetPosition.SetPosition = v;
            ToLuaProfile.AddProfileEndSample("l2c:set ActorAttachEffect SetPosition");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, result, "attempt to index SetPosition on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_Scale(IntPtr L)
    {
        object result = null;

        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set ActorAttachEffect Scale");
            result = ToLua.ToObject(L, 1);
            ToLua.IsNull(result);
            ActorAttachEffect Scale = ((ActorAttachEffect)result);

            // Scale takes its Vector3 from slot 2 in the same way as SetPosition.
            UnityEngine.Vector3 v = ToLua.ToVector3(L, 2);
            Scale.Scale = v;
            ToLuaProfile.AddProfileEndSample("l2c:set ActorAttachEffect Scale");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, result, "attempt to index Scale on a nil value");
        }
    }
}
