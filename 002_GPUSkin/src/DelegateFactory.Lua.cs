/*
 * Converts Lua callbacks into EasyTouch gesture delegates and back, with three methods for each of
 * fifteen delegate types. Each factory method takes a LuaFunction, a LuaTable and a flag, and
 * returns a delegate of the exact EasyTouch type. If the function is null it returns an empty
 * lambda; otherwise it returns a delegate bound to a new per-type _Event wrapper that holds the
 * function, plus the table when the flag is set. Each Check method asks TypeChecker whether the
 * value at a stack position fits that delegate type, and each Push method hands a delegate to
 * ToLua.Push. None of the methods reads or writes shared state, so they can be called in any
 * order.
 */
using System;
using LuaInterface;

public partial class DelegateFactory : System.Object
{
    /// <summary>
    /// Builds a LongTapStartHandler from a Lua callback in one of three ways. If func is null, it
    /// returns an empty lambda and ignores self and flag. If flag is false, the wrapper gets only
    /// func and self is dropped. If flag is true, the wrapper gets func and self, and the delegate
    /// targets CallWithSelf. Example: with func set, self set and flag false, the second way is
    /// taken, so the table is never stored.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // A null function still produces a delegate that accepts the single gesture argument and
        // does nothing, so this method never returns null and callers can invoke or subscribe the
        // result without checking it.
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        // The flag alone picks the path, not whether self is null. A non-null self with flag false
        // is discarded, and a null self with flag true is still handed to the wrapper.
        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler d = new HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler(target.Call);
            // The wrapper is given the MethodInfo of the delegate that points at its own Call.
            // This assignment has to come after the delegate is constructed, because d.Method is
            // read from d.
            target.method = d.Method;
            return d;
        }

        // In the self-binding path, the wrapper is built with both func and self, and the delegate
        // targets CallWithSelf instead of Call.
        HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler(targetSelf.CallWithSelf);
        // As in the other branch, method is set from the finished delegate, here the CallWithSelf
        // method, before the delegate is returned.
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// The answer comes entirely from TypeChecker.CheckDelegateType. The delegate type is fixed
    /// through typeof, and L and pos are passed through unchanged.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler), L, pos);
    }

    /// <summary>
    /// Adds no conversion or null check of its own; o goes straight to ToLua.Push along with L.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Builds a LongTapHandler using the same three-way choice on func and flag: an empty lambda, a
    /// wrapper bound through Call that holds only func, or a wrapper bound through CallWithSelf
    /// that holds func and self.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // Returning a no-op here rather than null lets a missing Lua function be attached as a
        // handler without special handling at the call site.
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler d = new HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler(target.Call);
            // The method field is filled from the delegate that was just built, so it names the
            // wrapper's Call method.
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// True only when CheckDelegateType accepts the value at pos for LongTapHandler; this method
    /// does no other test.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler), L, pos);
    }

    /// <summary>
    /// Passes the LongTapHandler to ToLua.Push without inspecting it.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a LongTapEndHandler. A null func gives an empty lambda, flag false wraps func alone,
    /// and flag true wraps func with self and binds CallWithSelf.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler d = new HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // With flag true, self is stored even if it is null, because only the flag is tested.
        HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Tests whether the value at pos can serve as a LongTapEndHandler, relying on TypeChecker
    /// alone.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler), L, pos);
    }

    /// <summary>
    /// Pushes the LongTapEndHandler through ToLua.Push as is.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a DragStartHandler with the same selection: a null func short-circuits to a no-op,
    /// and otherwise flag decides between the Call and CallWithSelf bindings.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler d = new HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler(target.Call);
            // The wrapper records which of its methods the delegate invokes, here Call, by taking
            // it from d.Method.
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks the value at pos against DragStartHandler through CheckDelegateType.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler), L, pos);
    }

    /// <summary>
    /// Forwards the DragStartHandler to ToLua.Push without change.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a DragHandler. Each non-null call builds a new wrapper, so two calls with the same
    /// func give two separate delegates.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DragHandler HedgehogTeam_EasyTouch_EasyTouch_DragHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DragHandler d = new HedgehogTeam.EasyTouch.EasyTouch.DragHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // With flag true, the wrapper keeps the self table next to func, and the delegate targets
        // CallWithSelf.
        HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.DragHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.DragHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks DragHandler compatibility at pos; the result is whatever TypeChecker returns.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DragHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DragHandler), L, pos);
    }

    /// <summary>
    /// Sends the DragHandler to ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DragHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DragHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a DragEndHandler. If func is null, flag and self have no effect and the result is a
    /// lambda that ignores its argument.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler d = new HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // The self-carrying wrapper is used only when flag is true.
        HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Reports whether the value at pos fits DragEndHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler), L, pos);
    }

    /// <summary>
    /// Pushes the DragEndHandler unchanged.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a SwipeStartHandler. The order of the checks matters: the null test on func comes
    /// before the flag test, so a null func never reaches either wrapper constructor.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler d = new HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler(target.Call);
            // Assigns method from the finished delegate, so the wrapper knows it is reached
            // through Call.
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Delegates the SwipeStartHandler type test at pos to TypeChecker.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler), L, pos);
    }

    /// <summary>
    /// Hands the SwipeStartHandler to ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a SwipeHandler with the same three outcomes: a no-op for a null func, a Call-bound
    /// wrapper when flag is false, and a CallWithSelf-bound wrapper holding self when flag is true.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler d = new HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // Example: with func set and flag true, the wrapper is built with (func, self) and ds
        // points at CallWithSelf.
        HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks the value at pos against SwipeHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler), L, pos);
    }

    /// <summary>
    /// Pushes the SwipeHandler with no extra handling.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a SwipeEndHandler. When func is present, self matters only if flag is true.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler d = new HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // In the flag-true path, self is kept together with func in a new wrapper.
        HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Tests the value at pos for SwipeEndHandler compatibility.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler), L, pos);
    }

    /// <summary>
    /// Forwards the SwipeEndHandler to ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a TouchStart2FingersHandler in the same way as the single-finger factories; like
    /// every delegate type here, it takes exactly one argument, which the empty lambda ignores.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // With flag true, the wrapper holds func and self, and the delegate targets CallWithSelf.
        HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks the value at pos against TouchStart2FingersHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler), L, pos);
    }

    /// <summary>
    /// Pushes the TouchStart2FingersHandler unchanged.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a TouchDown2FingersHandler: an empty lambda for a null func, otherwise a new wrapper
    /// chosen by flag.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler(target.Call);
            // Records the Call method on the wrapper once the delegate exists.
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Asks TypeChecker whether pos holds a TouchDown2FingersHandler-compatible value.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler), L, pos);
    }

    /// <summary>
    /// Pushes the TouchDown2FingersHandler through ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a TouchUp2FingersHandler. A non-null self with flag false is silently ignored.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // In the flag-true path, the wrapper stores self alongside func.
        HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks TouchUp2FingersHandler compatibility at pos.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler), L, pos);
    }

    /// <summary>
    /// Sends the TouchUp2FingersHandler to ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a SimpleTap2FingersHandler. A null func yields a harmless no-op, and otherwise flag
    /// picks the Call or CallWithSelf binding.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler(targetSelf.CallWithSelf);
        // Records CallWithSelf as the wrapper's bound method before the delegate is returned.
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Tests the value at pos for SimpleTap2FingersHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler), L, pos);
    }

    /// <summary>
    /// Pushes the SimpleTap2FingersHandler unchanged.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a DoubleTap2FingersHandler using the same null check, then the flag check.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler(target.Call);
            // The wrapper learns its bound Call method from d.Method.
            target.method = d.Method;
            return d;
        }

        HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Checks the value at pos against DoubleTap2FingersHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler), L, pos);
    }

    /// <summary>
    /// Forwards the DoubleTap2FingersHandler to ToLua.Push.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler o)
    {
		ToLua.Push(L, o);
    }

    /// <summary>
    /// Creates a LongTapStart2FingersHandler, the last of the fifteen factories, using the same
    /// three-way choice on func and flag.
    /// </summary>
    public HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (param0) =>
            {
            };
        }

        if (!flag)
        {
            HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event target = new HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event(func);
            HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler d = new HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler(target.Call);
            target.method = d.Method;
            return d;
        }

        // With flag true, func and self go into a new wrapper whose CallWithSelf becomes the
        // delegate target.
        HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event targetSelf = new HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event(func, self);
        HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler ds = new HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler(targetSelf.CallWithSelf);
        targetSelf.method = ds.Method;
        return ds;
    }

    /// <summary>
    /// Reports whether pos holds a value that fits LongTapStart2FingersHandler.
    /// </summary>
    bool Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler), L, pos);
    }

    /// <summary>
    /// Pushes the LongTapStart2FingersHandler through ToLua.Push without change.
    /// </summary>
    void Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler o)
    {
		ToLua.Push(L, o);
    }
} // end of class DelegateFactory
