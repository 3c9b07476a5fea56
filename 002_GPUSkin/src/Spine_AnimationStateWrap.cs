/*
 * Exposes Spine.AnimationState to Lua. Register binds each Lua-visible name to a static callback.
 * Every callback reads its arguments from the Lua stack at L, calls the matching AnimationState
 * member, pushes any result and returns how many values it pushed. Overloaded methods pick a
 * branch by argument count and by the Lua types found from position 3 on. Events take two steps: a
 * getter hands Lua a fresh EventObject tagged with a delegate type, and the setter receives an
 * EventObject holding an op and a delegate, which it attaches or detaches, while two factory
 * functions turn Lua functions into the Spine delegate types those setters cast to.
 */
using System;
using LuaInterface;

public class Spine_AnimationStateWrap
{
	/// <summary>
	/// Names passed to RegFunction become callable methods. Names passed to RegVar get a getter and
	/// a setter, so reading one in Lua runs its get_ callback and assigning runs its set_ callback;
	/// the five events use this same mechanism.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Spine.AnimationState), typeof(System.Object), null);
		L.RegFunction("Update", new LuaCSFunction(Update));
		L.RegFunction("Apply", new LuaCSFunction(Apply));
		L.RegFunction("ClearTracks", new LuaCSFunction(ClearTracks));
		L.RegFunction("SetAnimation", new LuaCSFunction(SetAnimation));
		L.RegFunction("AddAnimation", new LuaCSFunction(AddAnimation));
		L.RegFunction("SetEmptyAnimation", new LuaCSFunction(SetEmptyAnimation));
		L.RegFunction("ToString", new LuaCSFunction(ToString));
		L.RegVar("Data", new LuaCSFunction(get_Data), new LuaCSFunction(set_Data));
		L.RegVar("Start", new LuaCSFunction(get_Start), new LuaCSFunction(set_Start));
		L.RegVar("End", new LuaCSFunction(get_End), new LuaCSFunction(set_End));
		L.RegVar("Dispose", new LuaCSFunction(get_Dispose), new LuaCSFunction(set_Dispose));
		L.RegVar("Complete", new LuaCSFunction(get_Complete), new LuaCSFunction(set_Complete));
		L.RegVar("Event", new LuaCSFunction(get_Event), new LuaCSFunction(set_Event));
		// The delegate type names are registered as functions so Lua can build a Spine delegate
		// from a function before handing it to an event setter.
		L.RegFunction("TrackEntryEventDelegate", new LuaCSFunction(Spine_AnimationState_TrackEntryEventDelegate));
		L.RegFunction("TrackEntryDelegate", new LuaCSFunction(Spine_AnimationState_TrackEntryDelegate));
		L.EndClass();
	}

	/// <summary>
	/// Expects exactly two stack values, the instance and a time delta, which is narrowed from a
	/// Lua number to float. Returns 0 because nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			// The count includes the instance itself, so 2 here means one real argument.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
			ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch(Exception e)
		{
			// Any C# exception is turned into a Lua error, and the value returned by
			// toluaL_exception becomes this callback's result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Passes the Skeleton to Apply and pushes the bool it returns, so one result is reported to
	/// Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Apply(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Apply");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Apply");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
			ToLua.IsNull(obj);
			Spine.Skeleton arg0 = (Spine.Skeleton)ToLua.CheckObject<Spine.Skeleton>(L, 2);
			bool o = obj.Apply(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearTracks(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ClearTracks");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ClearTracks");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
			ToLua.IsNull(obj);
			obj.ClearTracks();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Resolves the two C# overloads of SetAnimation. It needs four stack values: instance, track
	/// index, animation and loop flag, where the animation is either a name string or a
	/// Spine.Animation object. The resulting TrackEntry is pushed as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAnimation(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The string form is tested first. A third value that matches neither type pair, or
			// any count other than 4, falls through to the error below.
			if (count == 4 && TypeChecker.CheckTypes<string, bool>(L, 3))
			{
				Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
				ToLua.IsNull(obj);
				// The track index arrives as a Lua number and the cast truncates toward zero, so
				// 1.9 selects track 1.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				Spine.TrackEntry o = obj.SetAnimation(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Spine.Animation, bool>(L, 3))
			{
				Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// ToObject is used without a type check because CheckTypes has already confirmed a
				// Spine.Animation at position 3.
				Spine.Animation arg1 = (Spine.Animation)ToLua.ToObject(L, 3);
				ToLua.IsNull(arg1);
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				Spine.TrackEntry o = obj.SetAnimation(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			// Reached only when neither branch matched; raises a Lua error that names the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.AnimationState.SetAnimation");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Resolves the two overloads of AddAnimation from five stack values: instance, track index,
	/// animation name or object, loop flag, and delay. It pushes the queued TrackEntry.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddAnimation(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5 && TypeChecker.CheckTypes<string, bool, float>(L, 3))
			{
				Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				// lua_tonumber suffices because CheckTypes has already confirmed positions 3 to 5,
				// including the float at 5.
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				Spine.TrackEntry o = obj.AddAnimation(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<Spine.Animation, bool, float>(L, 3))
			{
				Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				Spine.Animation arg1 = (Spine.Animation)ToLua.ToObject(L, 3);
				ToLua.IsNull(arg1);
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				Spine.TrackEntry o = obj.AddAnimation(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.AnimationState.AddAnimation");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the instance, a track index and a mix duration narrowed to float, and pushes the
	/// TrackEntry returned by SetEmptyAnimation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEmptyAnimation(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetEmptyAnimation");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetEmptyAnimation");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
			ToLua.IsNull(obj);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			Spine.TrackEntry o = obj.SetEmptyAnimation(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the instance's C# ToString result as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ToString");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ToString");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject<Spine.AnimationState>(L, 1);
			ToLua.IsNull(obj);
			string o = obj.ToString();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the Data property and pushes it as one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Data(IntPtr L)
	{
		// o is declared before the try so the catch can pass whatever was read to toluaL_exception
		// together with the nil-index message.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Spine.AnimationState.Data");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Spine.AnimationStateData ret = ((Spine.AnimationState)o).Data;
			ToLua.PushObject(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Spine.AnimationState.Data");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Data on a nil value");
		}
	}

	/// <summary>
	/// Does not return the handlers currently attached. Each read pushes a new EventObject that
	/// only records the TrackEntryDelegate type; Lua code turns it into an add or remove request
	/// and assigns it back through set_Start.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Start(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent Start");
		ToLua.Push(L, new EventObject(typeof(Spine.AnimationState.TrackEntryDelegate)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent Start");
		return 1;
	}

	/// <summary>
	/// Same placeholder as get_Start, for the End event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_End(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent End");
		ToLua.Push(L, new EventObject(typeof(Spine.AnimationState.TrackEntryDelegate)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent End");
		return 1;
	}

	/// <summary>
	/// Same placeholder as get_Start, for the Dispose event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Dispose(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent Dispose");
		ToLua.Push(L, new EventObject(typeof(Spine.AnimationState.TrackEntryDelegate)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent Dispose");
		return 1;
	}

	/// <summary>
	/// Same placeholder as get_Start, for the Complete event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Complete(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent Complete");
		ToLua.Push(L, new EventObject(typeof(Spine.AnimationState.TrackEntryDelegate)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent Complete");
		return 1;
	}

	/// <summary>
	/// The Event event uses TrackEntryEventDelegate, so its placeholder records that type instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent Event");
		ToLua.Push(L, new EventObject(typeof(Spine.AnimationState.TrackEntryEventDelegate)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent Event");
		return 1;
	}

	/// <summary>
	/// Assigns the Data property from position 2, which must hold an AnimationStateData, and
	/// returns 0 because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Data(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Spine.AnimationState Data");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			Spine.AnimationState obj = (Spine.AnimationState)o;
			Spine.AnimationStateData arg0 = (Spine.AnimationStateData)ToLua.CheckObject<Spine.AnimationStateData>(L, 2);
			obj.Data = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Spine.AnimationState Data");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Data on a nil value");
		}
	}

	/// <summary>
	/// Handles assignment to Start. Position 2 must hold an EventObject whose op decides whether
	/// its func is added to the event or removed from it. An op that is neither Add nor Sub leaves
	/// the event unchanged and still returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Start(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent Start");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject(L, 1, -401261034);
			EventObject arg0 = null;

			// A non-userdata value, such as a plain Lua function or nil, is a direct assignment,
			// which a C# event cannot accept, so it is rejected.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				arg0 = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(arg0);
			}
			else
			{
				// The early return skips the closing sample at the end of the method, so the
				// sample is closed here first.
				ToLuaProfile.AddProfileEndSample("l2c:setevent Start");
				return LuaDLL.luaL_throw(L, "The event 'Spine.AnimationState.Start' can only appear on the left hand side of += or -= when used outside of the type 'Spine.AnimationState'");
			}

			if (arg0.op == EventOp.Add)
			{ 
				// The cast requires func to be a TrackEntryDelegate, such as one made by the
				// TrackEntryDelegate factory below. Any other delegate type throws, and the catch
				// turns that into a Lua error.
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.Start += fn;
			}
			else if (arg0.op == EventOp.Sub)
			{
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				// C# removes a handler only when an equal delegate is already attached. If none
				// matches, the event is left as it was.
				obj.Start -= fn;
			}
			
			ToLuaProfile.AddProfileEndSample("l2c:setevent Start");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same flow as set_Start, applied to the End event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_End(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent End");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject(L, 1, -401261034);
			EventObject arg0 = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				arg0 = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(arg0);
			}
			else
			{
				ToLuaProfile.AddProfileEndSample("l2c:setevent End");
				return LuaDLL.luaL_throw(L, "The event 'Spine.AnimationState.End' can only appear on the left hand side of += or -= when used outside of the type 'Spine.AnimationState'");
			}

			if (arg0.op == EventOp.Add)
			{ 
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.End += fn;
			}
			else if (arg0.op == EventOp.Sub)
			{
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.End -= fn;
			}
			
			ToLuaProfile.AddProfileEndSample("l2c:setevent End");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same flow as set_Start, applied to the Dispose event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Dispose(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent Dispose");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject(L, 1, -401261034);
			EventObject arg0 = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				arg0 = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(arg0);
			}
			else
			{
				ToLuaProfile.AddProfileEndSample("l2c:setevent Dispose");
				return LuaDLL.luaL_throw(L, "The event 'Spine.AnimationState.Dispose' can only appear on the left hand side of += or -= when used outside of the type 'Spine.AnimationState'");
			}

			if (arg0.op == EventOp.Add)
			{ 
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.Dispose += fn;
			}
			else if (arg0.op == EventOp.Sub)
			{
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.Dispose -= fn;
			}
			
			ToLuaProfile.AddProfileEndSample("l2c:setevent Dispose");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same flow as set_Start, applied to the Complete event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Complete(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent Complete");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject(L, 1, -401261034);
			EventObject arg0 = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				arg0 = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(arg0);
			}
			else
			{
				ToLuaProfile.AddProfileEndSample("l2c:setevent Complete");
				return LuaDLL.luaL_throw(L, "The event 'Spine.AnimationState.Complete' can only appear on the left hand side of += or -= when used outside of the type 'Spine.AnimationState'");
			}

			if (arg0.op == EventOp.Add)
			{ 
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.Complete += fn;
			}
			else if (arg0.op == EventOp.Sub)
			{
				Spine.AnimationState.TrackEntryDelegate fn = (Spine.AnimationState.TrackEntryDelegate)arg0.func;
				obj.Complete -= fn;
			}
			
			ToLuaProfile.AddProfileEndSample("l2c:setevent Complete");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same flow as set_Start, except that func must be a TrackEntryEventDelegate to match the
	/// Event event's type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Event(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent Event");
			Spine.AnimationState obj = (Spine.AnimationState)ToLua.CheckObject(L, 1, -401261034);
			EventObject arg0 = null;

			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				arg0 = (EventObject)ToLua.ToObject(L, 2);
				ToLua.IsNull(arg0);
			}
			else
			{
				ToLuaProfile.AddProfileEndSample("l2c:setevent Event");
				return LuaDLL.luaL_throw(L, "The event 'Spine.AnimationState.Event' can only appear on the left hand side of += or -= when used outside of the type 'Spine.AnimationState'");
			}

			if (arg0.op == EventOp.Add)
			{ 
				Spine.AnimationState.TrackEntryEventDelegate fn = (Spine.AnimationState.TrackEntryEventDelegate)arg0.func;
				obj.Event += fn;
			}
			else if (arg0.op == EventOp.Sub)
			{
				Spine.AnimationState.TrackEntryEventDelegate fn = (Spine.AnimationState.TrackEntryEventDelegate)arg0.func;
				obj.Event -= fn;
			}
			
			ToLuaProfile.AddProfileEndSample("l2c:setevent Event");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a TrackEntryEventDelegate from the Lua function at position 1 and pushes it, ready to
	/// be handed to the Event setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Spine_AnimationState_TrackEntryEventDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Spine_AnimationState_TrackEntryEventDelegate");
			int c = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			// With the function alone, the delegate wraps it directly. With any other count,
			// position 2 must be a Lua table, which is bound as self, for example when the handler
			// is a method defined on that table.
			if (c == 1)
			{
				Delegate obj = DelegateTraits<Spine.AnimationState.TrackEntryEventDelegate>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate obj = DelegateTraits<Spine.AnimationState.TrackEntryEventDelegate>.Create(func, self);
				ToLua.Push(L, obj);
			}

			ToLuaProfile.AddProfileEndSample("l2c:Spine_AnimationState_TrackEntryEventDelegate");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same as the factory above, for TrackEntryDelegate, the type that the Start, End, Dispose and
	/// Complete setters cast to.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Spine_AnimationState_TrackEntryDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Spine_AnimationState_TrackEntryDelegate");
			int c = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (c == 1)
			{
				Delegate obj = DelegateTraits<Spine.AnimationState.TrackEntryDelegate>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate obj = DelegateTraits<Spine.AnimationState.TrackEntryDelegate>.Create(func, self);
				ToLua.Push(L, obj);
			}

			ToLuaProfile.AddProfileEndSample("l2c:Spine_AnimationState_TrackEntryDelegate");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
