/*
 * Builds C# delegates of fixed types that forward to Lua functions, so Lua code can be handed to
 * Unity events, DOTween setters, scene callbacks and listener delegates. Each delegate type gets
 * its own region with a factory and, in most regions, a Check method and a Push method for moving
 * that type across the Lua stack. A factory returns a do-nothing delegate when no Lua function is
 * given. Otherwise it creates the matching `_Event` wrapper around the function and binds either
 * its `Call` or its `CallWithSelf` method, depending on the flag. It then writes the bound
 * method's `MethodInfo` back into the wrapper before returning. None of these members read or
 * write fields of the factory, so the regions are independent and can be called in any order.
 */
using System;
using LuaInterface;
using UnityEngine;
using DG.Tweening.Core;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public partial class DelegateFactory
{
    #region UnityEngine_Events_UnityAction_string
    /// <summary>
    /// Turns a Lua function into a `UnityAction&lt;string&gt;`. The result comes from one of three
    /// paths: a null `func` gives an empty delegate, `flag` false binds the wrapper's `Call`, and
    /// `flag` true binds `CallWithSelf` on a wrapper that also holds `self`. The caller gets back
    /// the bound method of the wrapper, so the wrapper stays alive for as long as the delegate is
    /// referenced.
    /// </summary>
    public UnityEngine.Events.UnityAction<string> UnityEngine_Events_UnityAction_string(LuaFunction func, LuaTable self, bool flag)
    {
        // A missing Lua function still yields a usable delegate, so code that stores or invokes
        // the result needs no null check.
        if (func == null)
        {
            // The empty body ignores the string, so invoking the result does nothing.
            return delegate(System.String arg0) { };
        }

        // `flag` alone decides the path; `self` is not inspected here, so a non-null `self` with
        // `flag` false is dropped.
        if (!flag)
        {
            // Only the function goes into the wrapper on this path.
            var d = new UnityEngine_Events_UnityAction_string_Event(func);
            UnityEngine.Events.UnityAction<string> result = d.Call;
            // `result.Method` exists only once the delegate has been bound, which is why this
            // assignment comes after the binding. The wrapper then records which of its two
            // methods the delegate points at.
            d.method = result.Method;
            return result;
        }
        else
        {
            // With `flag` true, both the function and the `self` table are stored in the wrapper,
            // and `CallWithSelf` becomes the target.
            var d = new UnityEngine_Events_UnityAction_string_Event(func, self);
            UnityEngine.Events.UnityAction<string> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    /// <summary>
    /// Reports whether the Lua stack slot at `pos` in state `L` holds a value acceptable as this
    /// exact delegate type. The answer comes entirely from `TypeChecker`.
    /// </summary>
    bool Check_UnityEngine_Events_UnityAction_string(IntPtr L, int pos)
    {
        // The type passed is the closed generic `UnityAction<string>`, so the check is specific to
        // one argument type; `UnityAction<int>` has its own check further down.
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<string>), L, pos);
    }

    /// <summary>
    /// Places the delegate `o` on the Lua stack of `L` through ToLua's general push routine. No
    /// conversion is done here.
    /// </summary>
    void Push_UnityEngine_Events_UnityAction_string(IntPtr L, UnityEngine.Events.UnityAction<string> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region UnityEngine_Events_UnityAction_int
    /// <summary>
    /// Same three-way shape as the string factory, for `UnityAction&lt;int&gt;`. Example: with a
    /// function `f`, `flag` false and `self` ignored, the wrapper holds `f` and later calls to
    /// `result(5)` run `d.Call(5)`.
    /// </summary>
    public UnityEngine.Events.UnityAction<int> UnityEngine_Events_UnityAction_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The do-nothing delegate declares the `Int32` parameter only so that its signature
            // matches `UnityAction<int>`.
            return delegate(System.Int32 arg0) { };
        }

        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_int_Event(func);
            UnityEngine.Events.UnityAction<int> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_int_Event(func, self);
            UnityEngine.Events.UnityAction<int> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_UnityEngine_Events_UnityAction_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<int>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_int(IntPtr L, UnityEngine.Events.UnityAction<int> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_bool
    /// <summary>
    /// Produces an `Action&lt;bool&gt;`. A null `func` gives an empty action, and otherwise the
    /// `flag` picks `Call` or `CallWithSelf` on a new `System_Action_bool_Event`.
    /// </summary>
    public System.Action<bool> System_Action_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The bool argument is discarded on this path.
            return delegate(System.Boolean arg0) { };
        }

        if (!flag)
        {
            var d = new System_Action_bool_Event(func);
            System.Action<bool> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_bool_Event(func, self);
            System.Action<bool> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_bool(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<bool>), L, pos);
    }

    void Push_System_Action_bool(IntPtr L, System.Action<bool> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region UnityEngine_Events_UnityAction_float
    /// <summary>
    /// Produces a `UnityAction&lt;float&gt;` in the same way. Each call creates a fresh wrapper, so
    /// two calls with the same Lua function return two distinct delegates.
    /// </summary>
    public UnityEngine.Events.UnityAction<float> UnityEngine_Events_UnityAction_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(System.Single arg0) { };
        }

        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_float_Event(func);
            UnityEngine.Events.UnityAction<float> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_float_Event(func, self);
            UnityEngine.Events.UnityAction<float> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_UnityEngine_Events_UnityAction_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<float>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_float(IntPtr L, UnityEngine.Events.UnityAction<float> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode
    /// <summary>
    /// Builds a two-argument `UnityAction` whose parameter list, `Scene` and `LoadSceneMode`,
    /// matches Unity's `SceneManager.sceneLoaded` event.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Both parameters must be declared, even though unused, for the anonymous method to
            // convert to this two-argument delegate type.
            return delegate(UnityEngine.SceneManagement.Scene arg0, UnityEngine.SceneManagement.LoadSceneMode arg1) { };
        }

        if (!flag)
        {
            // The wrapper type name mirrors the delegate type name with `_Event` appended, as in
            // every region.
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene
    /// <summary>
    /// One-argument `Scene` variant, the signature of `SceneManager.sceneUnloaded`. The paths match
    /// the two-argument version.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(UnityEngine.SceneManagement.Scene arg0) { };
        }

        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    /// <summary>
    /// The typeof argument must match the factory's return type exactly, or a delegate built here
    /// would fail its own check.
    /// </summary>
    bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene
    /// <summary>
    /// Builds a `UnityAction&lt;Scene, Scene&gt;`, the shape of `SceneManager.activeSceneChanged`,
    /// using the same null, plain and with-self paths.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Both `Scene` values are ignored when no Lua function is given.
            return delegate(UnityEngine.SceneManagement.Scene arg0, UnityEngine.SceneManagement.Scene arg1) { };
        }

        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>), L, pos);
    }

    void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region DG_Tweening_Core_DOSetter_float
    /// <summary>
    /// Wraps a Lua function as a DOTween `DOSetter&lt;float&gt;`. DOTween calls such a setter with
    /// each new interpolated value, so the bound wrapper method receives every value the tween
    /// produces.
    /// </summary>
    public DG.Tweening.Core.DOSetter<float> DG_Tweening_Core_DOSetter_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no function, the setter discards each value; a tween driven by it still runs
            // but writes nowhere.
            return delegate(System.Single arg0) { };
        }

        if (!flag)
        {
            var d = new DG_Tweening_Core_DOSetter_float_Event(func);
            DG.Tweening.Core.DOSetter<float> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new DG_Tweening_Core_DOSetter_float_Event(func, self);
            DG.Tweening.Core.DOSetter<float> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_DG_Tweening_Core_DOSetter_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<float>), L, pos);
    }

    void Push_DG_Tweening_Core_DOSetter_float(IntPtr L, DG.Tweening.Core.DOSetter<float> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region ClickManager_ClickGroundDelegate
    /// <summary>
    /// Builds a `ClickManager.ClickGroundDelegate`. The empty fallback shows that its single
    /// parameter is a `RaycastHit`.
    /// </summary>
    public ClickManager.ClickGroundDelegate ClickManager_ClickGroundDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // `RaycastHit` is a struct, so this no-op receives a copy of the hit and cannot change
            // the caller's value.
            return delegate(UnityEngine.RaycastHit arg0) { };
        }

        if (!flag)
        {
            var d = new ClickManager_ClickGroundDelegate_Event(func);
            ClickManager.ClickGroundDelegate result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new ClickManager_ClickGroundDelegate_Event(func, self);
            ClickManager.ClickGroundDelegate result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_ClickManager_ClickGroundDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(ClickManager.ClickGroundDelegate), L, pos);
    }

    void Push_ClickManager_ClickGroundDelegate(IntPtr L, ClickManager.ClickGroundDelegate o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_double_int
    /// <summary>
    /// Two-argument `Action&lt;double, int&gt;` factory. Example: with `flag` true and `self` set
    /// to table `t`, the wrapper is built from `(func, t)`, and `result(1.5, 2)` runs
    /// `d.CallWithSelf(1.5, 2)`.
    /// </summary>
    public System.Action<double, int> System_Action_double_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The parameter types are spelled as `System.Double` and `System.Int32`; these are the
            // same types as `double` and `int`.
            return delegate(System.Double arg0, System.Int32 arg1) { };
        }

        if (!flag)
        {
            var d = new System_Action_double_int_Event(func);
            System.Action<double, int> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_double_int_Event(func, self);
            System.Action<double, int> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_double_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<double, int>), L, pos);
    }

    void Push_System_Action_double_int(IntPtr L, System.Action<double, int> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_float_float
    /// <summary>
    /// `Action&lt;float, float&gt;` factory following the same three paths.
    /// </summary>
    public System.Action<float, float> System_Action_float_float(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(System.Single arg0, System.Single arg1) { };
        }

        if (!flag)
        {
            var d = new System_Action_float_float_Event(func);
            System.Action<float, float> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_float_float_Event(func, self);
            System.Action<float, float> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_float_float(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<float, float>), L, pos);
    }

    void Push_System_Action_float_float(IntPtr L, System.Action<float, float> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_bool_int
    /// <summary>
    /// `Action&lt;bool, int&gt;` factory. Argument order matters: an `Action&lt;int, bool&gt;` is a
    /// different type and would not be produced or checked here.
    /// </summary>
    public System.Action<bool, int> System_Action_bool_int(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Parameter order here is bool then int, matching the return type.
            return delegate(System.Boolean arg0, System.Int32 arg1) { };
        }

        if (!flag)
        {
            var d = new System_Action_bool_int_Event(func);
            System.Action<bool, int> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_bool_int_Event(func, self);
            System.Action<bool, int> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_bool_int(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<bool, int>), L, pos);
    }

    void Push_System_Action_bool_int(IntPtr L, System.Action<bool, int> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion
    /// <summary>
    /// Builds an `Action&lt;Camera, Vector3, Quaternion&gt;`. `Camera` is passed by reference,
    /// while `Vector3` and `Quaternion` are structs passed by value.
    /// </summary>
    public System.Action<UnityEngine.Camera, Vector3, Quaternion> System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op needs all three parameters to match the three-argument `Action`.
            return delegate(UnityEngine.Camera arg0, Vector3 arg1, Quaternion arg2) { };
        }

        if (!flag)
        {
            var d = new System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion_Event(func);
            System.Action<UnityEngine.Camera, Vector3, Quaternion> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion_Event(func, self);
            System.Action<UnityEngine.Camera, Vector3, Quaternion> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Camera, Vector3, Quaternion>), L, pos);
    }

    void Push_System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion(IntPtr L, System.Action<UnityEngine.Camera, Vector3, Quaternion> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region Nirvana_EventTriggerListener_PointerEventDelegate
    /// <summary>
    /// Wraps a Lua function as `Nirvana.EventTriggerListener.PointerEventDelegate`. The fallback
    /// reveals a single `PointerEventData` parameter.
    /// </summary>
    public Nirvana.EventTriggerListener.PointerEventDelegate Nirvana_EventTriggerListener_PointerEventDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Pointer events sent to a delegate built from a null function are silently dropped.
            return delegate(UnityEngine.EventSystems.PointerEventData arg0) { };
        }

        if (!flag)
        {
            var d = new Nirvana_EventTriggerListener_PointerEventDelegate_Event(func);
            Nirvana.EventTriggerListener.PointerEventDelegate result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new Nirvana_EventTriggerListener_PointerEventDelegate_Event(func, self);
            Nirvana.EventTriggerListener.PointerEventDelegate result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_Nirvana_EventTriggerListener_PointerEventDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Nirvana.EventTriggerListener.PointerEventDelegate), L, pos);
    }

    void Push_Nirvana_EventTriggerListener_PointerEventDelegate(IntPtr L, Nirvana.EventTriggerListener.PointerEventDelegate o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region Nirvana_EventTriggerListener_BaseEventDelegate
    /// <summary>
    /// Same pattern for `BaseEventDelegate`, whose parameter is `BaseEventData`.
    /// </summary>
    public Nirvana.EventTriggerListener.BaseEventDelegate Nirvana_EventTriggerListener_BaseEventDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(UnityEngine.EventSystems.BaseEventData arg0) { };
        }

        if (!flag)
        {
            var d = new Nirvana_EventTriggerListener_BaseEventDelegate_Event(func);
            Nirvana.EventTriggerListener.BaseEventDelegate result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new Nirvana_EventTriggerListener_BaseEventDelegate_Event(func, self);
            Nirvana.EventTriggerListener.BaseEventDelegate result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_Nirvana_EventTriggerListener_BaseEventDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Nirvana.EventTriggerListener.BaseEventDelegate), L, pos);
    }

    void Push_Nirvana_EventTriggerListener_BaseEventDelegate(IntPtr L, Nirvana.EventTriggerListener.BaseEventDelegate o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region Nirvana_EventTriggerListener_AxisEventDelegate
    /// <summary>
    /// Same pattern for `AxisEventDelegate`, whose parameter is `AxisEventData`.
    /// </summary>
    public Nirvana.EventTriggerListener.AxisEventDelegate Nirvana_EventTriggerListener_AxisEventDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(UnityEngine.EventSystems.AxisEventData arg0) { };
        }

        if (!flag)
        {
            var d = new Nirvana_EventTriggerListener_AxisEventDelegate_Event(func);
            Nirvana.EventTriggerListener.AxisEventDelegate result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new Nirvana_EventTriggerListener_AxisEventDelegate_Event(func, self);
            Nirvana.EventTriggerListener.AxisEventDelegate result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_Nirvana_EventTriggerListener_AxisEventDelegate(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Nirvana.EventTriggerListener.AxisEventDelegate), L, pos);
    }

    void Push_Nirvana_EventTriggerListener_AxisEventDelegate(IntPtr L, Nirvana.EventTriggerListener.AxisEventDelegate o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_UnityEngine_GameObject
    /// <summary>
    /// `Action&lt;GameObject&gt;` factory. The `GameObject` reference is passed straight to the
    /// bound wrapper method.
    /// </summary>
    public System.Action<UnityEngine.GameObject> System_Action_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null or destroyed `GameObject` passed to this empty action has no effect, since
            // the body never touches it.
            return delegate(UnityEngine.GameObject arg0) { };
        }

        if (!flag)
        {
            var d = new System_Action_UnityEngine_GameObject_Event(func);
            System.Action<UnityEngine.GameObject> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_UnityEngine_GameObject_Event(func, self);
            System.Action<UnityEngine.GameObject> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_UnityEngine_GameObject(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject>), L, pos);
    }

    void Push_System_Action_UnityEngine_GameObject(IntPtr L, System.Action<UnityEngine.GameObject> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_int_string
    /// <summary>
    /// `Action&lt;int, string&gt;` factory with the same null, plain and with-self paths.
    /// </summary>
    public System.Action<int, string> System_Action_int_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Both the int and the string are ignored; a null string argument is harmless here.
            return delegate(System.Int32 arg0, System.String arg1) { };
        }

        if (!flag)
        {
            var d = new System_Action_int_string_Event(func);
            System.Action<int, string> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            var d = new System_Action_int_string_Event(func, self);
            System.Action<int, string> result = d.CallWithSelf;
            d.method = result.Method;
            return result;
        }
    }

    bool Check_System_Action_int_string(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<int, string>), L, pos);
    }

    void Push_System_Action_int_string(IntPtr L, System.Action<int, string> o)
    {
        ToLua.Push(L, o);
    }
    #endregion

    #region System_Action_bool_int_string
    /// <summary>
    /// Three-argument `Action&lt;bool, int, string&gt;` factory. It returns a no-op for a null
    /// `func`, and otherwise returns `Call` or `CallWithSelf` of a new
    /// `System_Action_bool_int_string_Event` chosen by `flag`.
    /// </summary>
    public System.Action<bool, int, string> System_Action_bool_int_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // All three parameters are declared so that the anonymous method converts to
            // `Action<bool, int, string>`.
            return delegate(System.Boolean arg0, System.Int32 arg1, System.String arg2) { };
        }

        if (!flag)
        {
            var d = new System_Action_bool_int_string_Event(func);
            System.Action<bool, int, string> result = d.Call;
            d.method = result.Method;
            return result;
        }
        else
        {
            // `self` reaches the wrapper only on this branch.
            var d = new System_Action_bool_int_string_Event(func, self);
            System.Action<bool, int, string> result = d.CallWithSelf;
            // As in every factory, the `MethodInfo` is stored only after binding, because it is
            // read from the finished delegate.
            d.method = result.Method;
            return result;
        }
    }
    #endregion
}
