/*
 * Exposes a fixed subset of UnityEngine.Animator to Lua scripts through the tolua binding layer.
 * Register declares the Lua class and its members, and every other method is a callback that Lua
 * invokes with the Animator at stack index 1, or with no instance for StringToHash, and its
 * arguments above it. Overloaded calls are resolved at run time from the stack count and argument
 * types, then forwarded to the Animator or to Nirvana.AnimatorExtensions. Results are pushed back
 * onto the Lua stack, and C# exceptions are turned into Lua errors rather than escaping into
 * native code.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state: all members are static, and the Lua state they work on is passed in on each
/// call, so the wrappers keep nothing between calls.
/// </summary>
public class UnityEngine_AnimatorWrap
{
	/// <summary>
	/// Must run while the Lua state is being set up, before any script touches Animator. Calls
	/// between BeginClass and EndClass attach functions and properties to that one class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming Behaviour as the base type lets Lua-side lookups fall through to the base class's
		// registered members for anything not listed here.
		L.BeginClass(typeof(UnityEngine.Animator), typeof(UnityEngine.Behaviour));
		// Each RegFunction maps a Lua method name to one of the static callbacks below. A Lua call
		// such as animator:Play("Run") reaches Play with the Animator at index 1 and the string at
		// index 2.
		L.RegFunction("GetFloat", new LuaCSFunction(GetFloat));
		L.RegFunction("SetFloat", new LuaCSFunction(SetFloat));
		L.RegFunction("GetBool", new LuaCSFunction(GetBool));
		L.RegFunction("SetBool", new LuaCSFunction(SetBool));
		L.RegFunction("GetInteger", new LuaCSFunction(GetInteger));
		L.RegFunction("SetInteger", new LuaCSFunction(SetInteger));
		L.RegFunction("SetTrigger", new LuaCSFunction(SetTrigger));
		L.RegFunction("ResetTrigger", new LuaCSFunction(ResetTrigger));
		L.RegFunction("SetLayerWeight", new LuaCSFunction(SetLayerWeight));
		L.RegFunction("GetCurrentAnimatorStateInfo", new LuaCSFunction(GetCurrentAnimatorStateInfo));
		L.RegFunction("CrossFadeInFixedTime", new LuaCSFunction(CrossFadeInFixedTime));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("HasState", new LuaCSFunction(HasState));
		L.RegFunction("StringToHash", new LuaCSFunction(StringToHash));
		L.RegFunction("GetAnimationClip", new LuaCSFunction(GetAnimationClip));
		L.RegFunction("ListenEvent", new LuaCSFunction(ListenEvent));
		L.RegFunction("WaitEvent", new LuaCSFunction(WaitEvent));
		// A null setter makes layerCount read-only from Lua. The three properties after it
		// register both a getter and a setter.
		L.RegVar("layerCount", new LuaCSFunction(get_layerCount), null);
		L.RegVar("speed", new LuaCSFunction(get_speed), new LuaCSFunction(set_speed));
		L.RegVar("cullingMode", new LuaCSFunction(get_cullingMode), new LuaCSFunction(set_cullingMode));
		L.RegVar("runtimeAnimatorController", new LuaCSFunction(get_runtimeAnimatorController), new LuaCSFunction(set_runtimeAnimatorController));
		// Closes the class opened by BeginClass, so a RegFunction or RegVar added after this line
		// would no longer belong to Animator.
		L.EndClass();
	}

	/// <summary>
	/// The attribute is needed so AOT-compiled builds can call this static method from native Lua
	/// code. The int result is how many values the callback leaves on the Lua stack for the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFloat(IntPtr L)
	{
		try
		{
			// The count includes the Animator itself, so count == 2 means one real argument, as in
			// animator:GetFloat("Speed").
			int count = LuaDLL.lua_gettop(L);

			// The int overload is tested first, so a numeric argument picks the hashed-id lookup
			// and only a string argument reaches the name-based branch below.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				// lua_tonumber yields a double, and the cast truncates toward zero, so a Lua value
				// of 12.9 becomes id 12.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				float o = obj.GetFloat(arg0);
				// Returning 1 tells Lua that exactly one value, the float just pushed, is the
				// call's result.
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				float o = obj.GetFloat(arg0);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				// Reached for any other count or argument type, such as a call with no id or with
				// a table; the Lua caller receives this message as an error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.GetFloat");
			}
		}
		catch (Exception e)
		{
			// Any C# exception thrown above, for example by the Animator call, is handed back to
			// Lua as an error instead of crossing into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloat(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Count 3 is instance, id and value. Count 5 further down adds two more floats, so the
			// four branches cover two id forms for each of two argument lengths.
			if (count == 3 && TypeChecker.CheckTypes<int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				// The Lua number is a double, and narrowing it to float can lose precision: 0.1 is
				// stored as the nearest float, not exactly 0.1.
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.SetFloat(arg0, arg1);
				// Setters push nothing, so they return 0 and the Lua call yields no values.
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.SetFloat(arg0, arg1);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<int, Single, Single, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				Single arg2 = (float)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				obj.SetFloat(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<string, Single, Single, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				Single arg2 = (float)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				obj.SetFloat(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.SetFloat");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBool(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same two-branch dispatch as GetFloat: a numeric id is tried before a string name.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				bool o = obj.GetBool(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				bool o = obj.GetBool(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.GetBool");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBool(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<int, System.Boolean>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				// lua_toboolean applies Lua truthiness, so only nil and false give false here.
				System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
				obj.SetBool(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, System.Boolean>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
				obj.SetBool(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.SetBool");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInteger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				int o = obj.GetInteger(arg0);
				// The int result is pushed as a Lua integer rather than as a float number.
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				int o = obj.GetInteger(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.GetInteger");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInteger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<int, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				// Both arguments are truncated the same way: 3.9 becomes 3 and -3.9 becomes -3
				// before reaching SetInteger.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.SetInteger(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.SetInteger(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.SetInteger");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTrigger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Triggers take only the parameter, so count must be exactly 2, with the id form tried
			// before the name form.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.SetTrigger(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				obj.SetTrigger(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.SetTrigger");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetTrigger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Mirrors SetTrigger with the same overload order and arity, and calls ResetTrigger
			// instead.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.ResetTrigger(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				obj.ResetTrigger(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.ResetTrigger");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayerWeight(IntPtr L)
	{
		try
		{
			// The profiling sample brackets only the argument-count check, not the Animator call
			// that follows.
			ToLuaProfile.AddProfileBeginSample("l2c:SetLayerWeight");
			// Exactly three values are required: the Animator, the layer index and the weight. Any
			// other count raises an error before the object is read.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetLayerWeight");
			UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			ToLua.IsNull(obj);
			// Unlike the overloaded methods, no type check runs first, so luaL_checknumber itself
			// rejects a non-number argument. A fractional layer such as 1.5 is truncated to 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetLayerWeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurrentAnimatorStateInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetCurrentAnimatorStateInfo");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetCurrentAnimatorStateInfo");
			UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			ToLua.IsNull(obj);
			// Same truncating conversion for the layer index; two stack values means instance plus
			// layer.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.AnimatorStateInfo o = obj.GetCurrentAnimatorStateInfo(arg0);
			// AnimatorStateInfo is a struct, so it is pushed as a value, and Lua receives a
			// snapshot for the layer at call time.
			ToLua.PushValue(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CrossFadeInFixedTime(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Six branches cover argument counts 3 to 6 (instance included). At each count the
			// int-id form is tested before the string-name form, and the extra int and float
			// arguments are forwarded in stack order.
			if (count == 3 && TypeChecker.CheckTypes<int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.CrossFadeInFixedTime(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.CrossFadeInFixedTime(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, Single, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, Single, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<int, Single, int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<string, Single, int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<int, Single, int, Single, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				Single arg4 = (float)LuaDLL.lua_tonumber(L, 6);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<string, Single, int, Single, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				Single arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				Single arg4 = (float)LuaDLL.lua_tonumber(L, 6);
				obj.CrossFadeInFixedTime(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.CrossFadeInFixedTime");
			}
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
			int count = LuaDLL.lua_gettop(L);

			// Handles counts 2 to 4 the same way as CrossFadeInFixedTime: name or hash first, then
			// optional int and float arguments.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.Play(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				obj.Play(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<int, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.Play(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, int>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.Play(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				Single arg2 = (float)LuaDLL.lua_tonumber(L, 4);
				obj.Play(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, int, Single>(L, 2))
			{
				UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(obj);
				string arg0 = ToLua.ToString(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				Single arg2 = (float)LuaDLL.lua_tonumber(L, 4);
				obj.Play(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.Play");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasState(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:HasState");
			// Both arguments are mandatory numbers; for example animator:HasState(0, hash) checks
			// layer 0 for the given hash and pushes a boolean.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:HasState");
			UnityEngine.Animator obj = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			ToLua.IsNull(obj);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.HasState(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StringToHash(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StringToHash");
			// StringToHash is static, so no Animator sits on the stack and the single argument is
			// the string at index 1.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StringToHash");
			// The hash is pushed as a Lua integer, so scripts can pass it on to the int-id
			// overloads of Play, SetFloat and the rest.
			int o = UnityEngine.Animator.StringToHash(ToLua.CheckString(L, 1));
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationClip(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetAnimationClip");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetAnimationClip");
			// The Animator is passed as the first argument of a static call into
			// Nirvana.AnimatorExtensions rather than used as a receiver, but Lua still calls it
			// with method syntax.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			ToLua.IsNull(arg0);
			System.String arg1 = ToLua.CheckString(L, 2);
			// The clip is looked up by the string argument, and whatever the extension returns is
			// pushed, including null.
			UnityEngine.AnimationClip o = Nirvana.AnimatorExtensions.GetAnimationClip(arg0, arg1);
			// PushSealed is the sealed-type push path for the returned clip.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenEvent(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenEvent");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:ListenEvent");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			ToLua.IsNull(arg0);
			System.String arg1 = ToLua.CheckString(L, 2);
			// CheckDelegate turns the Lua value at index 3 into a C# Action taking the event
			// string and an AnimatorStateInfo; a value that cannot be converted raises an error
			// here.
			Action<System.String, UnityEngine.AnimatorStateInfo> arg2 = (Action<System.String, UnityEngine.AnimatorStateInfo>)ToLua.CheckDelegate<Action<System.String, UnityEngine.AnimatorStateInfo>>(L, 3);
			// The returned SignalHandle is pushed back so the Lua caller can keep it.
			Nirvana.SignalHandle o = Nirvana.AnimatorExtensions.ListenEvent(arg0, arg1, arg2);
			ToLua.PushSealed<Nirvana.SignalHandle>(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WaitEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the count selects the branch; the Check calls inside then reject wrong argument
			// types.
			if (count == 2)
			{
				UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(arg0);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Collections.IEnumerator o = Nirvana.AnimatorExtensions.WaitEvent(arg0, arg1);
				// The two-argument form returns an IEnumerator, which is pushed so Lua code can
				// hold or drive it.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
				ToLua.IsNull(arg0);
				System.String arg1 = ToLua.CheckString(L, 2);
				Action<System.String, UnityEngine.AnimatorStateInfo> arg2 = (Action<System.String, UnityEngine.AnimatorStateInfo>)ToLua.CheckDelegate<Action<System.String, UnityEngine.AnimatorStateInfo>>(L, 3);
				// The three-argument form takes a callback and returns nothing, so 0 values are
				// reported to Lua.
				Nirvana.AnimatorExtensions.WaitEvent(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Animator.WaitEvent");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_layerCount(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read to toluaL_exception; it
		// is still null if ToObject had not yet returned.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Animator.layerCount");
			// Property getters receive the indexed object at stack index 1.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			int ret = ((UnityEngine.Animator)o).layerCount;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Animator.layerCount");
			return 1;
		}
		catch (Exception e)
		{
			// The object and a nil-index message are passed along with the exception, so it can be
			// reported in terms of the property access.
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index layerCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_speed(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Animator.speed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((UnityEngine.Animator)o).speed;
			// Speed is a float pushed as a Lua number, with no conversion beyond widening to the
			// stack's number type.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Animator.speed");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cullingMode(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Animator.cullingMode");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.AnimatorCullingMode ret = ((UnityEngine.Animator)o).cullingMode;
			// The enum is pushed as its integer value plus 200000, so an enum value of 1 reaches
			// Lua as 200001.
			ToLua.Push(L, 200000 + (int)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Animator.cullingMode");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index cullingMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_runtimeAnimatorController(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Animator.runtimeAnimatorController");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.RuntimeAnimatorController ret = ((UnityEngine.Animator)o).runtimeAnimatorController;
			// The controller reference is pushed as is, so an Animator without a controller gives
			// Lua whatever ToLua.Push produces for null.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Animator.runtimeAnimatorController");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index runtimeAnimatorController on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_speed(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Animator speed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Animator obj = (UnityEngine.Animator)o;
			// Setters take the object at index 1 and the new value at index 2; luaL_checknumber
			// raises an error if that value is not a number.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.speed = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Animator speed");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cullingMode(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Animator cullingMode");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Animator obj = (UnityEngine.Animator)o;
			// This uses the non-generic CheckObject with an explicit type, and the result is cast
			// straight to the enum.
			UnityEngine.AnimatorCullingMode arg0 = (UnityEngine.AnimatorCullingMode)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimatorCullingMode));
			obj.cullingMode = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Animator cullingMode");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index cullingMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_runtimeAnimatorController(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Animator runtimeAnimatorController");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Animator obj = (UnityEngine.Animator)o;
			// The controller argument is checked against RuntimeAnimatorController before it is
			// assigned to the Animator.
			UnityEngine.RuntimeAnimatorController arg0 = (UnityEngine.RuntimeAnimatorController)ToLua.CheckObject<UnityEngine.RuntimeAnimatorController>(L, 2);
			obj.runtimeAnimatorController = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Animator runtimeAnimatorController");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,"attempt to index runtimeAnimatorController on a nil value");
		}
	}
}
