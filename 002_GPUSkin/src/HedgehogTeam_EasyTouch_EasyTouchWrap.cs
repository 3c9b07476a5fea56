/*
 * Connects Lua scripts to five static touch-gesture events (simple tap, swipe start, swipe, swipe
 * end, pinch) and to five factories that turn Lua functions into delegates of the matching handler
 * types. Register must run against a LuaState before any script uses the class. After that,
 * reading an event field from Lua goes to a get_ callback and assigning it goes to the matching
 * set_ callback. A script first builds a delegate with one of the factories, then subscribes or
 * unsubscribes it through the event's setter. Every callback wraps its work in begin/end profiling
 * samples tagged with the member name.
 */
using System;

public class HedgehogTeam_EasyTouch_EasyTouchWrap
{
    /// <summary>
    /// Every RegVar and RegFunction call must sit between BeginClass and EndClass so that it lands
    /// on the EasyTouch class table, which is registered with MonoBehaviour as its base type.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(HedgehogTeam.EasyTouch.EasyTouch), typeof(UnityEngine.MonoBehaviour), null);
        // Each event is registered as a variable with a getter and a setter, so reading the field
        // from Lua runs get_On_X and assigning to it runs set_On_X.
        L.RegVar("On_SimpleTap", get_On_SimpleTap, set_On_SimpleTap);
        L.RegVar("On_SwipeStart", get_On_SwipeStart, set_On_SwipeStart);
        L.RegVar("On_Swipe", get_On_Swipe, set_On_Swipe);
        L.RegVar("On_SwipeEnd", get_On_SwipeEnd, set_On_SwipeEnd);
        L.RegVar("On_Pinch", get_On_Pinch, set_On_Pinch);
        // Each factory is exposed under its delegate type's name and produces the exact delegate
        // type that the matching event setter casts to; a delegate of any other type fails that
        // cast.
        L.RegFunction("PinchHandler", HedgehogTeam_EasyTouch_EasyTouch_PinchHandler);
        L.RegFunction("SwipeEndHandler", HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler);
        L.RegFunction("SwipeHandler", HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler);
        L.RegFunction("SwipeStartHandler", HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler);
        L.RegFunction("SimpleTapHandler", HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler);
        L.EndClass();
    }

    /// <summary>
    /// Reading On_SimpleTap from Lua never returns the current subscriber list; it returns a fresh
    /// marker object that names only the event's delegate type.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_On_SimpleTap(IntPtr L)
    {
		ToLuaProfile.AddProfileBeginSample("l2c:getevent On_SimpleTap");
		// A new EventObject is created on every read and carries only typeof(SimpleTapHandler),
		// with no handler and no operation attached.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent On_SimpleTap");
		// The return value tells Lua how many results were pushed, which here is the single
		// EventObject.
		return 1;
    }

    /// <summary>
    /// Same pattern as get_On_SimpleTap, except that the marker carries SwipeStartHandler.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_On_SwipeStart(IntPtr L)
    {
		ToLuaProfile.AddProfileBeginSample("l2c:getevent On_SwipeStart");
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent On_SwipeStart");
		return 1;
    }

    /// <summary>
    /// Same pattern as get_On_SimpleTap, except that the marker carries SwipeHandler.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_On_Swipe(IntPtr L)
    {
		ToLuaProfile.AddProfileBeginSample("l2c:getevent On_Swipe");
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent On_Swipe");
		return 1;
    }

    /// <summary>
    /// Same pattern as get_On_SimpleTap, except that the marker carries SwipeEndHandler.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_On_SwipeEnd(IntPtr L)
    {
		ToLuaProfile.AddProfileBeginSample("l2c:getevent On_SwipeEnd");
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent On_SwipeEnd");
		return 1;
    }

    /// <summary>
    /// Same pattern as get_On_SimpleTap, except that the marker carries PinchHandler.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_On_Pinch(IntPtr L)
    {
		ToLuaProfile.AddProfileBeginSample("l2c:getevent On_Pinch");
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchHandler)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent On_Pinch");
		return 1;
    }

    /// <summary>
    /// Handles assignment to On_SimpleTap from Lua by adding a handler to the static C# event or
    /// removing one from it, depending on the op field of the assigned EventObject.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_On_SimpleTap(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:setevent On_SimpleTap");
            LuaInterface.EventObject obj = null;

            // The assigned value is read from stack slot 2. Only a userdata value goes on to the
            // cast, so a plain Lua function, a number or nil takes the error branch.
            if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
            {
                // If the userdata wraps some other C# object, this cast throws, and the catch
                // block turns the exception into a Lua error.
                obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
                LuaInterface.ToLua.IsNull(obj);
            }
            else
            {
				// The profiling sample is closed here, before the Lua error is raised, so that
				// this early exit still pairs with the begin sample.
				ToLuaProfile.AddProfileEndSample("l2c:setevent On_SimpleTap");
                return LuaInterface.LuaDLL.luaL_throw(L, "The event 'HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap' can only appear on the left hand side of += or -= when used outside of the type 'HedgehogTeam.EasyTouch.EasyTouch'");
            }

            // Only Add and Sub change the event. An EventObject with any other op passes through
            // both branches, leaves the subscriber list as it was, and the setter still returns 0.
            if (obj.op == LuaInterface.EventOp.Add)
            {
				// obj.func must be a SimpleTapHandler, such as one built by the SimpleTapHandler
				// factory. Any other delegate type makes this cast throw, and the subscription is
				// not made.
				HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap += (HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler)obj.func;
			}
            else if (obj.op == LuaInterface.EventOp.Sub)
            {
				// Standard C# delegate removal takes out the last occurrence of an equal delegate;
				// if none matches, the event is left unchanged.
				HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap -= (HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler)obj.func;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent On_SimpleTap");
            // An assignment leaves nothing on the Lua stack for the caller, so the setter reports
            // zero results.
            return 0;
        }
        catch (Exception e)
        {
            // Any exception thrown in the try block, including a failed cast, is passed to ToLua,
            // which reports it to the calling Lua code as an error.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same flow as set_On_SimpleTap: it rejects non-userdata, then adds or removes a
    /// SwipeStartHandler on On_SwipeStart.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_On_SwipeStart(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:setevent On_SwipeStart");
            LuaInterface.EventObject obj = null;

            if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
            {
                obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
                LuaInterface.ToLua.IsNull(obj);
            }
            else
            {
				ToLuaProfile.AddProfileEndSample("l2c:setevent On_SwipeStart");
                return LuaInterface.LuaDLL.luaL_throw(L, "The event 'HedgehogTeam.EasyTouch.EasyTouch.On_SwipeStart' can only appear on the left hand side of += or -= when used outside of the type 'HedgehogTeam.EasyTouch.EasyTouch'");
            }

            if (obj.op == LuaInterface.EventOp.Add)
            {
				// A delegate of another handler type, for example a SwipeHandler, fails this cast
				// even though the gestures are related.
				HedgehogTeam.EasyTouch.EasyTouch.On_SwipeStart += (HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler)obj.func;
			}
            else if (obj.op == LuaInterface.EventOp.Sub)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_SwipeStart -= (HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler)obj.func;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent On_SwipeStart");
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same flow as set_On_SimpleTap: it rejects non-userdata, then adds or removes a SwipeHandler
    /// on On_Swipe.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_On_Swipe(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:setevent On_Swipe");
            LuaInterface.EventObject obj = null;

            if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
            {
                obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
                LuaInterface.ToLua.IsNull(obj);
            }
            else
            {
				ToLuaProfile.AddProfileEndSample("l2c:setevent On_Swipe");
                return LuaInterface.LuaDLL.luaL_throw(L, "The event 'HedgehogTeam.EasyTouch.EasyTouch.On_Swipe' can only appear on the left hand side of += or -= when used outside of the type 'HedgehogTeam.EasyTouch.EasyTouch'");
            }

            if (obj.op == LuaInterface.EventOp.Add)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_Swipe += (HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler)obj.func;
			}
            else if (obj.op == LuaInterface.EventOp.Sub)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_Swipe -= (HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler)obj.func;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent On_Swipe");
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same flow as set_On_SimpleTap: it rejects non-userdata, then adds or removes a
    /// SwipeEndHandler on On_SwipeEnd.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_On_SwipeEnd(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:setevent On_SwipeEnd");
            LuaInterface.EventObject obj = null;

            if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
            {
                obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
                LuaInterface.ToLua.IsNull(obj);
            }
            else
            {
				ToLuaProfile.AddProfileEndSample("l2c:setevent On_SwipeEnd");
                return LuaInterface.LuaDLL.luaL_throw(L, "The event 'HedgehogTeam.EasyTouch.EasyTouch.On_SwipeEnd' can only appear on the left hand side of += or -= when used outside of the type 'HedgehogTeam.EasyTouch.EasyTouch'");
            }

            if (obj.op == LuaInterface.EventOp.Add)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_SwipeEnd += (HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler)obj.func;
			}
            else if (obj.op == LuaInterface.EventOp.Sub)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_SwipeEnd -= (HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler)obj.func;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent On_SwipeEnd");
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same flow as set_On_SimpleTap: it rejects non-userdata, then adds or removes a PinchHandler
    /// on On_Pinch.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_On_Pinch(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:setevent On_Pinch");
            LuaInterface.EventObject obj = null;

            if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
            {
                obj = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
                LuaInterface.ToLua.IsNull(obj);
            }
            else
            {
				ToLuaProfile.AddProfileEndSample("l2c:setevent On_Pinch");
                return LuaInterface.LuaDLL.luaL_throw(L, "The event 'HedgehogTeam.EasyTouch.EasyTouch.On_Pinch' can only appear on the left hand side of += or -= when used outside of the type 'HedgehogTeam.EasyTouch.EasyTouch'");
            }

            if (obj.op == LuaInterface.EventOp.Add)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_Pinch += (HedgehogTeam.EasyTouch.EasyTouch.PinchHandler)obj.func;
			}
            else if (obj.op == LuaInterface.EventOp.Sub)
            {
				HedgehogTeam.EasyTouch.EasyTouch.On_Pinch -= (HedgehogTeam.EasyTouch.EasyTouch.PinchHandler)obj.func;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent On_Pinch");
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Builds a PinchHandler from a Lua function, and optionally from a table bound to it as self,
    /// and pushes the delegate back to Lua for use with On_Pinch.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_PinchHandler");
            // The argument count is the only thing that picks the overload. The argument types are
            // checked afterwards by the ToLua helpers.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // With exactly one argument, the function in slot 1 is wrapped with no self table.
            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.PinchHandler>.Create(func);
                LuaInterface.ToLua.Push(L, gen_ret);
            }
            else
            {
                // Every count other than one, including zero or more than two, takes this
                // two-argument path. Only slots 1 and 2 are read, and any further arguments are
                // ignored.
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                // This overload of Create takes the table from slot 2 as its second argument,
                // alongside the function.
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.PinchHandler>.Create(func, self);
                LuaInterface.ToLua.Push(L, gen_ret);
            }

			ToLuaProfile.AddProfileEndSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_PinchHandler");
            // Both branches push exactly one delegate, so the result count is always 1 on success.
            return 1;
        }
        catch (Exception e)
        {
            // A type check failure or a failure inside Create lands here and reaches Lua as an
            // error.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same two-path factory as the pinch one, except that it yields a SwipeEndHandler for use with
    /// On_SwipeEnd.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler");
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // A call such as SwipeEndHandler(fn) has a stack count of 1 and takes this branch;
            // SwipeEndHandler(fn, obj) has a count of 2 and takes the else branch.
            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler>.Create(func);
                LuaInterface.ToLua.Push(L, gen_ret);
            }
            else
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler>.Create(func, self);
                LuaInterface.ToLua.Push(L, gen_ret);
            }

			ToLuaProfile.AddProfileEndSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler");
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same two-path factory as the pinch one, except that it yields a SwipeHandler for use with
    /// On_Swipe.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler");
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler>.Create(func);
                LuaInterface.ToLua.Push(L, gen_ret);
            }
            else
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler>.Create(func, self);
                LuaInterface.ToLua.Push(L, gen_ret);
            }

			ToLuaProfile.AddProfileEndSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler");
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same two-path factory as the pinch one, except that it yields a SwipeStartHandler for use
    /// with On_SwipeStart.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler");
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler>.Create(func);
                LuaInterface.ToLua.Push(L, gen_ret);
            }
            else
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler>.Create(func, self);
                LuaInterface.ToLua.Push(L, gen_ret);
            }

			ToLuaProfile.AddProfileEndSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler");
        // One delegate was pushed in either branch, so one result is reported.
        return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same two-path factory as the pinch one, except that it yields a SimpleTapHandler, which is
    /// the only delegate type that set_On_SimpleTap accepts.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler(IntPtr L)
    {
        try
        {
		ToLuaProfile.AddProfileBeginSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler");
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 1)
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler>.Create(func);
                LuaInterface.ToLua.Push(L, gen_ret);
            }
            else
            {
                LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                System.Delegate gen_ret = LuaInterface.DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler>.Create(func, self);
                LuaInterface.ToLua.Push(L, gen_ret);
            }

			ToLuaProfile.AddProfileEndSample("l2c:HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler");
        // One delegate was pushed in either branch, so one result is reported.
        return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
