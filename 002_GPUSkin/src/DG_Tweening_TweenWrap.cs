/*
 * Binds DOTween's Tween class into the tolua Lua runtime. Register declares the class and maps
 * each Lua-visible method and property name to a static callback. Each callback reads its
 * arguments from the Lua stack, calls the matching Tween member, and pushes any result back. Where
 * C# has overloads, the callback picks one from the number of Lua arguments. Every callback
 * catches exceptions and turns them into Lua errors, so no C# exception crosses back into native
 * Lua code, and Register must run on a LuaState before scripts can use these tween members.
 */
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and no fields, so nothing is shared between calls; each callback
/// works solely on the Lua stack it is handed.
/// </summary>
public class DG_Tweening_TweenWrap
{
	/// <summary>
	/// Everything registered between BeginClass and EndClass is attached to the Tween class, so any
	/// new binding must be added between those two calls and EndClass must always close the block.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Declares Tween to Lua with System.Object as its base type.
		L.BeginClass(typeof(DG.Tweening.Tween), typeof(System.Object), null);
		L.RegFunction("IsPlaying", new LuaInterface.LuaCSFunction(IsPlaying));
		L.RegFunction("IsInitialized", new LuaInterface.LuaCSFunction(IsInitialized));
		L.RegFunction("IsActive", new LuaInterface.LuaCSFunction(IsActive));
		L.RegFunction("Delay", new LuaInterface.LuaCSFunction(Delay));
		L.RegFunction("Rewind", new LuaInterface.LuaCSFunction(Rewind));
		L.RegFunction("Restart", new LuaInterface.LuaCSFunction(Restart));
		L.RegFunction("PlayForward", new LuaInterface.LuaCSFunction(PlayForward));
		L.RegFunction("PlayBackwards", new LuaInterface.LuaCSFunction(PlayBackwards));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.RegFunction("Pause", new LuaInterface.LuaCSFunction(Pause));
		L.RegFunction("Kill", new LuaInterface.LuaCSFunction(Kill));
		L.RegFunction("Goto", new LuaInterface.LuaCSFunction(Goto));
		L.RegFunction("Complete", new LuaInterface.LuaCSFunction(Complete));
		// Each RegVar pairs a getter with a setter, so reading tween.timeScale in Lua calls
		// get_timeScale and writing tween.timeScale = 2 calls set_timeScale.
		L.RegVar("timeScale", new LuaInterface.LuaCSFunction(get_timeScale), new LuaInterface.LuaCSFunction(set_timeScale));
		L.RegVar("id", new LuaInterface.LuaCSFunction(get_id), new LuaInterface.LuaCSFunction(set_id));
		L.RegVar("target", new LuaInterface.LuaCSFunction(get_target), new LuaInterface.LuaCSFunction(set_target));
		L.RegVar("onUpdate", new LuaInterface.LuaCSFunction(get_onUpdate), new LuaInterface.LuaCSFunction(set_onUpdate));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be called back from native Lua code under ahead-of-time
	/// compilation. Every callback here follows the LuaCSFunction contract of returning how many
	/// values it pushed onto the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPlaying(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsPlaying");
			// Requires exactly one value on the stack, the tween itself, so a call such as
			// tween:IsPlaying(true) raises an error instead of ignoring the extra value.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsPlaying");
			// Slot 1 is the self argument that Lua's colon syntax passes; anything other than a
			// Tween raises a Lua error here.
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			System.Boolean o = self.IsPlaying();
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is reported to Lua.
			return 1;
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error raised on this state rather than letting
			// it unwind into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInitialized(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsInitialized");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsInitialized");
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			System.Boolean o = self.IsInitialized();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsActive(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsActive");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsActive");
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			System.Boolean o = self.IsActive();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Delay(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Delay");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Delay");
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			// The float result is widened to double because Lua numbers are doubles.
			System.Single o = self.Delay();
			LuaDLL.lua_pushnumber(L, (double)o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Rewind(IntPtr L)
	{
		try
		{
			// The overload is chosen by argument count with self included: 1 calls Rewind() and 2
			// calls Rewind(includeDelay).
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				self.Rewind();
				return 0;
			}
			else if (count == 2)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Boolean includeDelay = LuaDLL.luaL_checkboolean(L, 2);
				self.Rewind(includeDelay);
				return 0;
			}
			else 
			{
				// Zero arguments, or three or more, land here and raise a Lua error naming the
				// method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.Tween.Rewind");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		try
		{
			// Three forms are told apart by count: tween:Restart() calls Restart(),
			// tween:Restart(true) calls Restart(true), and tween:Restart(true, 0.5) calls
			// Restart(true, 0.5), which also passes a new delay.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				self.Restart();
				return 0;
			}
			else if (count == 2)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Boolean includeDelay = LuaDLL.luaL_checkboolean(L, 2);
				self.Restart(includeDelay);
				return 0;
			}
			else if (count == 3)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Boolean includeDelay = LuaDLL.luaL_checkboolean(L, 2);
				// The Lua double is narrowed to float, so a value like 0.1 is stored as the
				// nearest float.
				System.Single changeDelayTo = (float)LuaDLL.luaL_checknumber(L, 3);
				self.Restart(includeDelay, changeDelayTo);
				return 0;
			}
			else 
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.Tween.Restart");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayForward(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayForward");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayForward");
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			self.PlayForward();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBackwards(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBackwards");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBackwards");
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			self.PlayBackwards();
			return 0;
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
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			// Pushes whatever Play returns, so a script can keep calling methods on the result.
			DG.Tweening.Tween o = self.Play();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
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
			DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
			ToLua.IsNull(self);
			DG.Tweening.Tween o = self.Pause();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		try
		{
			// tween:Kill() calls Kill(), and tween:Kill(flag) passes the flag on as the complete
			// argument.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				self.Kill();
				return 0;
			}
			else if (count == 2)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Boolean complete = LuaDLL.luaL_checkboolean(L, 2);
				self.Kill(complete);
				return 0;
			}
			else 
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.Tween.Kill");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Goto(IntPtr L)
	{
		try
		{
			// Goto needs at least a position: 2 arguments call Goto(to) and 3 add andPlay. A bare
			// tween:Goto() has a count of 1 and falls through to the error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Single to = (float)LuaDLL.luaL_checknumber(L, 2);
				self.Goto(to);
				return 0;
			}
			else if (count == 3)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Single to = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean andPlay = LuaDLL.luaL_checkboolean(L, 3);
				self.Goto(to, andPlay);
				return 0;
			}
			else 
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.Tween.Goto");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Complete(IntPtr L)
	{
		try
		{
			// tween:Complete() calls Complete(), and tween:Complete(flag) passes the flag on as
			// withCallbacks.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				self.Complete();
				return 0;
			}
			else if (count == 2)
			{
				DG.Tweening.Tween self = (DG.Tweening.Tween)ToLua.CheckObject<DG.Tweening.Tween>(L, 1);
				ToLua.IsNull(self);
				System.Boolean withCallbacks = LuaDLL.luaL_checkboolean(L, 2);
				self.Complete(withCallbacks);
				return 0;
			}
			else 
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.Tween.Complete");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_timeScale(IntPtr L)
	{
		// Declared outside the try so the catch can pass the object, still null if it was never
		// read, to toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.Tween.timeScale");
			// Property accessors read slot 1 with ToObject rather than CheckObject. If slot 1
			// holds nil, o stays null and reading timeScale throws, which lands in the catch with
			// the nil-index message.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Single ret = ((DG.Tweening.Tween)o).timeScale;
			LuaDLL.lua_pushnumber(L, (double)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.Tween.timeScale");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index timeScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.Tween.id");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Object ret = ((DG.Tweening.Tween)o).id;
			// Push converts by the runtime type of the value, because id may hold any object.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.Tween.id");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_target(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.Tween.target");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Object ret = ((DG.Tweening.Tween)o).target;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.Tween.target");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onUpdate(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.Tween.onUpdate");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			// Returns the delegate currently stored on the tween, which may be one that
			// set_onUpdate built from a Lua function.
			DG.Tweening.TweenCallback ret = ((DG.Tweening.Tween)o).onUpdate;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.Tween.onUpdate");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onUpdate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_timeScale(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set DG.Tweening.Tween timeScale");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			DG.Tweening.Tween self = (DG.Tweening.Tween)o;
			// The new scale is read as a double and stored as a float; for example, setting it to
			// 2 makes the tween advance twice as fast.
			System.Single timeScale = (float)LuaDLL.luaL_checknumber(L, 2);
			self.timeScale = timeScale;
			ToLuaProfile.AddProfileEndSample("l2c:set DG.Tweening.Tween timeScale");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index timeScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set DG.Tweening.Tween id");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			DG.Tweening.Tween self = (DG.Tweening.Tween)o;
			// ToVarObject accepts any Lua value, so id can be set to a number, a string or an
			// object.
			System.Object id = ToLua.ToVarObject(L, 2);
			self.id = id;
			ToLuaProfile.AddProfileEndSample("l2c:set DG.Tweening.Tween id");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_target(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set DG.Tweening.Tween target");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			DG.Tweening.Tween self = (DG.Tweening.Tween)o;
			// As with id, any Lua value is accepted and stored as the target.
			System.Object target = ToLua.ToVarObject(L, 2);
			self.target = target;
			ToLuaProfile.AddProfileEndSample("l2c:set DG.Tweening.Tween target");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onUpdate(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set DG.Tweening.Tween onUpdate");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			DG.Tweening.Tween self = (DG.Tweening.Tween)o;
			// CheckDelegate turns the Lua function in slot 2 into a TweenCallback and raises an
			// error for a value it cannot convert; the stored callback replaces any previous one.
			DG.Tweening.TweenCallback onUpdate = (DG.Tweening.TweenCallback)ToLua.CheckDelegate<DG.Tweening.TweenCallback>(L, 2);
			self.onUpdate = onUpdate;
			ToLuaProfile.AddProfileEndSample("l2c:set DG.Tweening.Tween onUpdate");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onUpdate on a nil value");
		}
	}
}
