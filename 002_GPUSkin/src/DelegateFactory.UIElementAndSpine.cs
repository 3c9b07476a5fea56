/*
 * Turns a Lua function, optionally paired with a Lua table, into a typed .NET delegate so Lua code
 * can be passed to C# APIs that expect UI touch, texture, Spine, string predicate, string
 * comparison, sprite, reflection-probe, cubemap, string-array, native-buffer and asset-bundle
 * callbacks. Each delegate type gets three members with the same naming scheme: a public factory,
 * a private type check and a private push helper. A factory has three outcomes: a no-op delegate
 * when the function is null, a delegate bound to the wrapper's Call when flag is false, or one
 * bound to CallWithSelf with the table when flag is true. The per-type wrapper object is the only
 * state involved; it holds the function, the optional table and the bound method.
 */
using System;

public partial class DelegateFactory
{
    /// <summary>
    /// Returns a delegate that forwards to func. self is used only when flag is true, so a table
    /// passed with flag false never reaches the function. Each call builds a new wrapper, so two
    /// calls with the same function give two different delegate instances. Delegate equality
    /// compares both target and method, so removing one of them from an event with -= needs the
    /// same instance that was added.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // A null function is not an error. The result is an anonymous method with no parameter
        // list, which C# lets convert to this handler type whatever its parameters are. Invoking
        // it does nothing, so callers can invoke the result without a null check.
        if (func == null)
        {
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event target = new global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event(func);
            // Converting the method group to the handler type compiles only while Call's signature
            // matches the handler exactly, so a change to either side shows up here as a compile
            // error.
            HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler result = target.Call;
            // result.Method is the MethodInfo of the method the delegate was just bound to.
            // Storing it on the wrapper's method field records whether the wrapper was bound
            // through Call or CallWithSelf.
            target.method = result.Method;
            return result;
        }
        else
        {
            // This branch differs from the one above in only two ways: the table is handed to the
            // wrapper's constructor together with the function, and the delegate binds
            // CallWithSelf instead of Call.
            global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event target = new global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// The answer comes from CheckDelegateType alone. This method only fixes the expected type with
    /// typeof and passes on the Lua state L and stack index pos unchanged.
    /// </summary>
    private bool Check_HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler), L, pos);
    }
    /// <summary>
    /// Hands the delegate straight to ToLua.Push for the state L. Nothing here checks o for null,
    /// so whatever Push does with a null delegate applies as is.
    /// </summary>
    private void Push_HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Same three-way choice as the over-element factory, but it builds its own wrapper class for
    /// the touch-up handler. A change to one of these factories does not carry over to the other.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no function, the touch-up handler becomes a no-op that discards whatever
            // arguments the handler type declares.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event target = new global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event(func);
            // Binding Call here ties the delegate's lifetime to the wrapper. The wrapper, and
            // through it the Lua function, stays reachable for as long as the delegate is held.
            HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event target = new global::DelegateFactory.HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event(func, self);
            // The table reaches the wrapper only on this path. With flag false the same self
            // argument is dropped.
            HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Checks the stack slot at pos against the touch-up handler type rather than the over-element
    /// type. The two checks differ only in the typeof argument.
    /// </summary>
    private bool Check_HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler), L, pos);
    }
    private void Push_HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Produces an Action&lt;Texture&gt; from the Lua function. The texture argument is delivered
    /// to the wrapper, and only the wrapper decides how it reaches Lua.
    /// </summary>
    public System.Action<UnityEngine.Texture> System_Action_UnityEngine_Texture(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback accepts one Texture and ignores it, so a null texture and a real one
            // behave the same when no function was given.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_UnityEngine_Texture_Event target = new global::DelegateFactory.System_Action_UnityEngine_Texture_Event(func);
            System.Action<UnityEngine.Texture> result = target.Call;
            // As with the handler types, the MethodInfo is taken from the delegate after it has
            // been created, so it always names the method actually bound.
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_UnityEngine_Texture_Event target = new global::DelegateFactory.System_Action_UnityEngine_Texture_Event(func, self);
            System.Action<UnityEngine.Texture> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_UnityEngine_Texture(IntPtr L, int pos)
    {
        // typeof(System.Action<UnityEngine.Texture>) is a closed generic type, so a delegate of a
        // different Action instantiation is a different type to this check.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Texture>), L, pos);
    }
    private void Push_System_Action_UnityEngine_Texture(IntPtr L, System.Action<UnityEngine.Texture> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for the skeleton renderer callback. It follows the same null, plain and self paths
    /// and uses the dedicated wrapper for this delegate type.
    /// </summary>
    public Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Without a function, the callback becomes a no-op, so a renderer hooked to this
            // delegate runs with no Lua side effect.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event target = new global::DelegateFactory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(func);
            Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event target = new global::DelegateFactory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(func, self);
            // CallWithSelf is bound on the same wrapper instance that received the table, so the
            // function and its receiver always travel together.
            Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate), L, pos);
    }
    private void Push_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(IntPtr L, Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for the bone update callback. The shape is identical to the others; only the
    /// delegate and wrapper types change.
    /// </summary>
    public Spine.Unity.UpdateBonesDelegate Spine_Unity_UpdateBonesDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op ignores the arguments of the bone update callback, so nothing is changed
            // when no function is given.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.Spine_Unity_UpdateBonesDelegate_Event target = new global::DelegateFactory.Spine_Unity_UpdateBonesDelegate_Event(func);
            Spine.Unity.UpdateBonesDelegate result = target.Call;
            // The stored MethodInfo belongs to the wrapper's Call, not to the Lua function. The
            // Lua side has no .NET method of its own.
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.Spine_Unity_UpdateBonesDelegate_Event target = new global::DelegateFactory.Spine_Unity_UpdateBonesDelegate_Event(func, self);
            Spine.Unity.UpdateBonesDelegate result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_Spine_Unity_UpdateBonesDelegate(IntPtr L, int pos)
    {
        // Validates against UpdateBonesDelegate specifically. A value made for the skeleton
        // renderer delegate, even with matching parameters, is still a different .NET type.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.Unity.UpdateBonesDelegate), L, pos);
    }
    private void Push_Spine_Unity_UpdateBonesDelegate(IntPtr L, Spine.Unity.UpdateBonesDelegate o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for the mesh generator callback, built the same way as the other Spine delegates.
    /// </summary>
    public Spine.Unity.MeshGeneratorDelegate Spine_Unity_MeshGeneratorDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback runs and returns without producing anything, because the anonymous
            // method has an empty body.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.Spine_Unity_MeshGeneratorDelegate_Event target = new global::DelegateFactory.Spine_Unity_MeshGeneratorDelegate_Event(func);
            Spine.Unity.MeshGeneratorDelegate result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.Spine_Unity_MeshGeneratorDelegate_Event target = new global::DelegateFactory.Spine_Unity_MeshGeneratorDelegate_Event(func, self);
            // With flag true and a null table, the wrapper still receives null as self. Only a
            // null function switches this method to the no-op path.
            Spine.Unity.MeshGeneratorDelegate result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_Spine_Unity_MeshGeneratorDelegate(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.Unity.MeshGeneratorDelegate), L, pos);
    }
    private void Push_Spine_Unity_MeshGeneratorDelegate(IntPtr L, Spine.Unity.MeshGeneratorDelegate o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for the track entry callback. It uses its own wrapper type, separate from the one
    /// for the event-carrying variant below.
    /// </summary>
    public Spine.AnimationState.TrackEntryDelegate Spine_AnimationState_TrackEntryDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null function gives a track entry callback that does nothing, so adding it to an
            // event just adds a silent handler.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.Spine_AnimationState_TrackEntryDelegate_Event target = new global::DelegateFactory.Spine_AnimationState_TrackEntryDelegate_Event(func);
            Spine.AnimationState.TrackEntryDelegate result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.Spine_AnimationState_TrackEntryDelegate_Event target = new global::DelegateFactory.Spine_AnimationState_TrackEntryDelegate_Event(func, self);
            Spine.AnimationState.TrackEntryDelegate result = target.CallWithSelf;
            // Recording the method right after binding keeps the wrapper's field consistent with
            // the delegate returned on this path.
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_Spine_AnimationState_TrackEntryDelegate(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryDelegate), L, pos);
    }
    private void Push_Spine_AnimationState_TrackEntryDelegate(IntPtr L, Spine.AnimationState.TrackEntryDelegate o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for the track entry event callback. It differs from the track entry factory only in
    /// the delegate and wrapper types.
    /// </summary>
    public Spine.AnimationState.TrackEntryEventDelegate Spine_AnimationState_TrackEntryEventDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op discards every argument, including the event argument this delegate
            // carries.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.Spine_AnimationState_TrackEntryEventDelegate_Event target = new global::DelegateFactory.Spine_AnimationState_TrackEntryEventDelegate_Event(func);
            Spine.AnimationState.TrackEntryEventDelegate result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.Spine_AnimationState_TrackEntryEventDelegate_Event target = new global::DelegateFactory.Spine_AnimationState_TrackEntryEventDelegate_Event(func, self);
            Spine.AnimationState.TrackEntryEventDelegate result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, int pos)
    {
        // Its own typeof check keeps this delegate apart from TrackEntryDelegate on the Lua stack.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryEventDelegate), L, pos);
    }
    private void Push_Spine_AnimationState_TrackEntryEventDelegate(IntPtr L, Spine.AnimationState.TrackEntryEventDelegate o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a Predicate&lt;string&gt; whose answer comes from the wrapper. The wrapper's Call
    /// must return bool for the method group conversion to compile.
    /// </summary>
    public System.Predicate<string> System_Predicate_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null function yields a predicate that is false for every string. List<string>.Find
            // then returns null, and FindAll returns an empty list.
            return (delegate
            {
                return false;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Predicate_string_Event target = new global::DelegateFactory.System_Predicate_string_Event(func);
            System.Predicate<string> result = target.Call;
            // The MethodInfo recorded here returns bool, unlike the void methods recorded by the
            // Action factories.
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Predicate_string_Event target = new global::DelegateFactory.System_Predicate_string_Event(func, self);
            System.Predicate<string> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Predicate_string(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Predicate<string>), L, pos);
    }
    private void Push_System_Predicate_string(IntPtr L, System.Predicate<string> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a Comparison&lt;string&gt; backed by the wrapper, whose Call must return int.
    /// </summary>
    public System.Comparison<string> System_Comparison_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null function yields a comparison that returns 0 for every pair, so every string
            // is treated as equal. List<T>.Sort is not a stable sort, so with this comparison the
            // resulting order is not guaranteed to match the input.
            return (delegate
            {
                return 0;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Comparison_string_Event target = new global::DelegateFactory.System_Comparison_string_Event(func);
            System.Comparison<string> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Comparison_string_Event target = new global::DelegateFactory.System_Comparison_string_Event(func, self);
            // In the self form, the table and the function are fixed when the delegate is made.
            // Later sorts that use the delegate keep using that same pair.
            System.Comparison<string> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Comparison_string(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Comparison<string>), L, pos);
    }
    private void Push_System_Comparison_string(IntPtr L, System.Comparison<string> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for a UnityAction taking a SpriteRenderer. It follows the same null, plain and self
    /// rules as the System.Action factories.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op ignores the sprite renderer argument.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event target = new global::DelegateFactory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event target = new global::DelegateFactory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L, int pos)
    {
        // UnityAction<SpriteRenderer> and Action<SpriteRenderer> are distinct delegate types, so
        // this check accepts only the UnityAction form.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>), L, pos);
    }
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for a two-argument Action that receives a reflection probe and a probe event value.
    /// </summary>
    public System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent> System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Both arguments are ignored by the no-op. The parameterless anonymous method still
            // converts to a two-parameter Action.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event target = new global::DelegateFactory.System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event(func);
            System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event target = new global::DelegateFactory.System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event(func, self);
            // Only the wrapper's CallWithSelf decides how the two arguments and the table reach
            // the Lua function.
            System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent>), L, pos);
    }
    private void Push_System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent(IntPtr L, System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for an Action taking a Cubemap, built like the Texture factory but with its own
    /// wrapper type.
    /// </summary>
    public System.Action<UnityEngine.Cubemap> System_Action_UnityEngine_Cubemap(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no function, the cubemap passed in is discarded.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_UnityEngine_Cubemap_Event target = new global::DelegateFactory.System_Action_UnityEngine_Cubemap_Event(func);
            System.Action<UnityEngine.Cubemap> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_UnityEngine_Cubemap_Event target = new global::DelegateFactory.System_Action_UnityEngine_Cubemap_Event(func, self);
            System.Action<UnityEngine.Cubemap> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_UnityEngine_Cubemap(IntPtr L, int pos)
    {
        // Validates against Action<Cubemap>, so a value made for the Action<Texture> factory is a
        // different delegate type to this check.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Cubemap>), L, pos);
    }
    private void Push_System_Action_UnityEngine_Cubemap(IntPtr L, System.Action<UnityEngine.Cubemap> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for an Action taking a string array. The array reference is handed to the wrapper on
    /// each call.
    /// </summary>
    public System.Action<string[]> System_Action_strings(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback ignores the array, whether it is null, empty or filled.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_strings_Event target = new global::DelegateFactory.System_Action_strings_Event(func);
            System.Action<string[]> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_strings_Event target = new global::DelegateFactory.System_Action_strings_Event(func, self);
            System.Action<string[]> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_strings(IntPtr L, int pos)
    {
        // string[] in the typeof makes the check specific to arrays of strings, not to single
        // strings.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<string[]>), L, pos);
    }
    private void Push_System_Action_strings(IntPtr L, System.Action<string[]> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for an Action taking a bool and a read-only view of a native byte array. The view is
    /// a struct, so each invocation passes a copy of the view.
    /// </summary>
    public System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op takes the bool and the view and does nothing with them.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event target = new global::DelegateFactory.System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event(func);
            System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event target = new global::DelegateFactory.System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event(func, self);
            // Whether the native data can still be read when the Lua function runs depends on the
            // caller and the wrapper, not on this factory.
            System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly(IntPtr L, int pos)
    {
        // The nested generic type NativeArray<byte>.ReadOnly is part of the checked delegate type,
        // so an Action taking a plain NativeArray<byte> does not match it.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly>), L, pos);
    }
    private void Push_System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly(IntPtr L, System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for an Action taking a bool and a shared buffer value, built on the same three-way
    /// pattern.
    /// </summary>
    public System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer> System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null function ignores both the bool and the buffer.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event target = new global::DelegateFactory.System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event(func);
            System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event target = new global::DelegateFactory.System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event(func, self);
            // The self form keeps the table on the wrapper, so the same table is used for every
            // invocation of the delegate.
            System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer(IntPtr L, int pos)
    {
        // Both generic arguments, bool and SharedBuffer, must match for this check to accept a
        // value.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer>), L, pos);
    }
    private void Push_System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer(IntPtr L, System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
    /// <summary>
    /// Factory for an Action taking a loaded asset bundle and a load result.
    /// </summary>
    public System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult> System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no function, the bundle and the result are dropped. Nothing in this method
            // releases or otherwise uses the bundle.
            return (delegate
            {
                return;
            });
        }
        else if (!flag)
        {
            global::DelegateFactory.System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event target = new global::DelegateFactory.System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event(func);
            System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult> result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            global::DelegateFactory.System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event target = new global::DelegateFactory.System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event(func, self);
            // As in every self form, the table passed as self is bound for the whole lifetime of
            // the returned delegate.
            System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult> result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    private bool Check_System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult>), L, pos);
    }
    /// <summary>
    /// The last push helper in this set. Like the others, it adds nothing beyond passing the state
    /// and the delegate to ToLua.Push.
    /// </summary>
    private void Push_System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult(IntPtr L, System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult> o)
    {
        LuaInterface.ToLua.Push(L, o);
    }
}
