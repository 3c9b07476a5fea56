/*
 * Converts Lua functions into the two-finger gesture delegate types and the readiness delegate
 * type of HedgehogTeam.EasyTouch.EasyTouch, and hands such delegates back through ToLua. Each
 * delegate type gets the same trio: a factory that takes a LuaFunction, a LuaTable and a bool, a
 * Check_ method that asks TypeChecker whether the value at a position fits that type, and a Push_
 * method that forwards to ToLua.Push. A factory returns a do-nothing delegate when func is null.
 * Otherwise it builds a per-type _Event wrapper from func, or from func and self when flag is
 * true, binds the wrapper's Call or CallWithSelf as the delegate, and stores that delegate's
 * MethodInfo back on the wrapper. No state is shared between calls, and each non-null call makes
 * its own wrapper.
 */
using System;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// Factory for LongTap2FingersHandler that never returns null. Which wrapper constructor runs
    /// and which method is bound depend only on whether func is null and on flag.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // A null func is handled before flag or self are read, so both are ignored here. The
        // caller gets an anonymous delegate that accepts the Gesture and does nothing, so it can
        // be invoked without a null check.
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        // When flag is false, the one-argument constructor runs and self is never handed to the
        // wrapper, even if it is non-null. When flag is true, self is passed as given, null
        // included, because nothing here tests it.
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event(func);
            // The method group conversion gives a delegate whose Target is this new wrapper and
            // whose Method is the wrapper's Call. For example, with Lua function f, result.Target
            // is the wrapper built from f.
            HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler result = target.Call;
            // result.Method exists only once the delegate has been formed, so this assignment must
            // come after the conversion. It records on the wrapper which of its two entry points
            // the delegate invokes, which is Call in this branch.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Uses the same wrapper type, but it is built from both func and self and bound
            // through CallWithSelf instead of Call.
            HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Returns TypeChecker.CheckDelegateType's answer for the value at pos for L, tested against
    /// the Type of LongTap2FingersHandler. The typeof argument fixes the expected type, so each
    /// Check_ method tests only its own delegate type.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler), L, pos); }
    /// <summary>
    /// Forwards o unchanged to ToLua.Push together with L. No conversion or null test happens in
    /// this method.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a LongTapEnd2FingersHandler with the same scheme. Each call makes a new wrapper, so
    /// two calls with the same func return delegates that do not compare equal, because C# delegate
    /// equality needs the same Target as well as the same Method.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // When func is null, the returned delegate has no wrapper behind it, so no method field is
        // set and no Lua function is reached when it is invoked.
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        // The choice between Call and CallWithSelf is made once, here. The returned delegate keeps
        // that binding for its lifetime, because the wrapper is never rebound afterwards.
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler result = target.CallWithSelf;
            // The MethodInfo stored here is CallWithSelf's, so a wrapper from this branch records
            // a different method than one from the branch above, even for the same func.
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Checks the value against LongTapEnd2FingersHandler only. A delegate of another EasyTouch
    /// type with the same Gesture signature is still a different Type to typeof.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler), L, pos); }
    /// <summary>
    /// Passes o through to ToLua.Push as it was received.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a TwistHandler. The anonymous method's parameter list must match the delegate's
    /// single Gesture parameter for the null branch to convert to TwistHandler.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.TwistHandler HedgehogTeam_EasyTouch_EasyTouch_TwistHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            // Only func is given here, so in this branch the wrapper is reached only through Call.
            // CallWithSelf is bound only in the else branch.
            HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.TwistHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event(func, self);
            // Worked case: flag true with table t and function f gives a result.Target that is the
            // wrapper built from f and t, and a result.Method that is CallWithSelf. That
            // MethodInfo is then copied onto the wrapper on the next line.
            HedgehogTeam.EasyTouch.EasyTouch.TwistHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// pos is passed through untouched, so how the position is interpreted is left entirely to
    /// TypeChecker.CheckDelegateType.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_TwistHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TwistHandler), L, pos); }
    /// <summary>
    /// Forwards a TwistHandler to ToLua.Push without inspecting it.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_TwistHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TwistHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// The TwistEndHandler factory returns on every path with one of three results: the no-op
    /// delegate, a delegate bound to Call, or a delegate bound to CallWithSelf.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        // flag is compared with false rather than tested directly. The effect is the same, and
        // true falls to the else branch.
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler result = target.Call;
            // method is set before returning, so the wrapper is fully set up before any caller can
            // invoke result.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Tests against TwistEndHandler, not TwistHandler. The Check_ and Push_ methods are matched to
    /// their factory by the delegate type named in typeof.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// The Pinch factory and the PinchIn, PinchOut and PinchEnd factories that follow differ only
    /// in their delegate and wrapper types. A change to the branch layout in one must be repeated
    /// in each to keep them alike.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.PinchHandler HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // The null branch returns before any wrapper is created, so a null func never reaches a
        // wrapper constructor.
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.PinchHandler result = target.Call;
            // The MethodInfo read from result belongs to the wrapper type created just above, so
            // the wrapper records its own Call method.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.PinchHandler result = target.CallWithSelf;
            // Same ordering as the flag-false branch: form the delegate, copy its Method onto the
            // wrapper, then return.
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Returns whatever bool TypeChecker.CheckDelegateType gives for PinchHandler at pos.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.PinchHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a PinchInHandler. Its wrapper type and delegate type are both specific to PinchIn, so
    /// a wrapper from another factory cannot be bound here.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            // The one-argument constructor is used whenever flag is false, even if self holds a
            // table.
            HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            // With flag true, both arguments reach the constructor in the order func, self.
            HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a PinchOutHandler with the same three outcomes as the Pinch and PinchIn factories.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler result = target.Call;
            // Records the bound method after the delegate is formed; reversing these two lines
            // would read Method from a delegate that does not yet exist.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a PinchEndHandler. Because each call allocates a new wrapper, repeated calls with one
    /// func give separate, unequal delegates.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler result = target.Call;
            // Stores Call's MethodInfo on the wrapper built from func alone.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// The DragStart2Fingers, Drag2Fingers and DragEnd2Fingers factories share this body and take a
    /// Gesture parameter, which the null branch must mirror.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler result = target.Call;
            // result.Method here is the Call method of this drag-start wrapper type.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a Drag2FingersHandler. self is read only when func is non-null and flag is true.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler result = target.Call;
            // Copying the MethodInfo leaves the wrapper holding the method that result invokes.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a DragEnd2FingersHandler with the same null, flag-false and flag-true paths.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler result = target.CallWithSelf;
            // For flag true, the stored method is CallWithSelf, matching the binding on the line
            // above.
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// The SwipeStart2Fingers, Swipe2Fingers and SwipeEnd2Fingers factories repeat the same
    /// pattern, each with its own wrapper type.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event(func);
            // Binds Call on a wrapper that was given only func.
            HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a Swipe2FingersHandler. A null func yields a do-nothing Gesture handler whatever flag
    /// and self are.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event(func, self);
            // Binds CallWithSelf on a wrapper that was given func and self.
            HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// Builds a SwipeEnd2FingersHandler with the same three outcomes as its swipe counterparts.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return delegate(HedgehogTeam.EasyTouch.Gesture param0)
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler result = target.Call;
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler), L, pos); }
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler o) { ToLua.Push(L, o); }

    /// <summary>
    /// EasyTouchIsReadyHandler takes no parameters, unlike the Gesture handlers above. That is why
    /// its null-case anonymous method has an empty parameter list.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The parameterless no-op matches the delegate's signature, so the conversion to
            // EasyTouchIsReadyHandler succeeds.
            return delegate()
            {
                return;
            };
        }
        if (flag == false)
        {
            HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler result = target.Call;
            // The same MethodInfo step applies to a parameterless delegate, because the Method
            // property exists on every delegate.
            target.method = result.Method;
            return result;
        }
        else
        {
            HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event(func, self);
            HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler result = target.CallWithSelf;
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Checks the value against EasyTouchIsReadyHandler, the only delegate type in this set that
    /// takes no Gesture.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler(IntPtr L, int pos) { return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler), L, pos); }
    /// <summary>
    /// Forwards the readiness delegate unchanged to ToLua.Push along with L.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler o) { ToLua.Push(L, o); }
}
