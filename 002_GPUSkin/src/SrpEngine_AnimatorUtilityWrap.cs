/*
 * Exposes the static methods of SrpEngine.AnimatorUtility to Lua through tolua bindings. Each
 * binding reads its arguments from Lua stack slot 1 upward, calls the C# method, pushes any result
 * and returns how many values it pushed. An exception thrown during these steps is turned into a
 * Lua error by toluaL_exception and does not escape the callback. Register must run on a LuaState
 * before Lua can call these functions.
 */
using System;
using LuaInterface;

public class SrpEngine_AnimatorUtilityWrap
{
	/// <summary>
	/// Opens a Lua class table for AnimatorUtility with object as its base, then adds twelve
	/// functions under the C# method names.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.AnimatorUtility), typeof(object));
		L.RegFunction("HasState", HasState);
		L.RegFunction("CrossFadeInFixedTime", CrossFadeInFixedTime);
		L.RegFunction("GetFloat", GetFloat);
		L.RegFunction("SetFloat", SetFloat);
		L.RegFunction("GetBool", GetBool);
		L.RegFunction("SetBool", SetBool);
		L.RegFunction("GetInteger", GetInteger);
		L.RegFunction("SetInteger", SetInteger);
		L.RegFunction("SetTrigger", SetTrigger);
		L.RegFunction("ResetTrigger", ResetTrigger);
		L.RegFunction("SetLayerWeight", SetLayerWeight);
		L.RegFunction("Play", Play);
		L.EndClass();
	}

	/// <summary>
	/// Needs exactly three arguments: an Animator and two numbers. The (int) casts truncate toward
	/// zero, so 3.9 arrives as 3. Pushes one boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasState(IntPtr L)
	{
		try
		{
			// The profile sample brackets only the argument-count check; the argument reads and
			// the AnimatorUtility call fall outside it.
			ToLuaProfile.AddProfileBeginSample("l2c:HasState");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:HasState");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = SrpEngine.AnimatorUtility.HasState(arg0, arg1, arg2);
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value was pushed; bindings with no result return 0.
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception raises the exception as a Lua error, and its return value is passed
			// straight back.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CrossFadeInFixedTime(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CrossFadeInFixedTime");
			// CheckArgsCount rejects any call whose argument count differs, including one with
			// extra trailing arguments.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:CrossFadeInFixedTime");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// The Lua number, a double, is narrowed to float here.
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			SrpEngine.AnimatorUtility.CrossFadeInFixedTime(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetFloat(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetFloat");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetFloat");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			float o = SrpEngine.AnimatorUtility.GetFloat(arg0, arg1);
			// The float widens to a Lua number without loss.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloat(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetFloat");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetFloat");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			SrpEngine.AnimatorUtility.SetFloat(arg0, arg1, arg2);
			return 0;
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
			ToLuaProfile.AddProfileBeginSample("l2c:GetBool");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetBool");
			// Every getter and setter takes the Animator in slot 1 and the parameter name in slot
			// 2.
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool o = SrpEngine.AnimatorUtility.GetBool(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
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
			ToLuaProfile.AddProfileBeginSample("l2c:SetBool");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetBool");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			SrpEngine.AnimatorUtility.SetBool(arg0, arg1, arg2);
			return 0;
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
			ToLuaProfile.AddProfileBeginSample("l2c:GetInteger");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetInteger");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			int o = SrpEngine.AnimatorUtility.GetInteger(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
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
			ToLuaProfile.AddProfileBeginSample("l2c:SetInteger");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetInteger");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// Same truncation as in HasState: a Lua value of -1.5 is passed as -1.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			SrpEngine.AnimatorUtility.SetInteger(arg0, arg1, arg2);
			return 0;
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
			ToLuaProfile.AddProfileBeginSample("l2c:SetTrigger");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetTrigger");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// Triggers take only the Animator and the name, so exactly two arguments are allowed.
			SrpEngine.AnimatorUtility.SetTrigger(arg0, arg1);
			return 0;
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
			ToLuaProfile.AddProfileBeginSample("l2c:ResetTrigger");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ResetTrigger");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			SrpEngine.AnimatorUtility.ResetTrigger(arg0, arg1);
			return 0;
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
			// Unlike the other bindings, there is no fixed count check here; the argument count
			// and types choose between two overloads.
			int count = LuaDLL.lua_gettop(L);

			// The int overload is tried first, so a call such as (animator, 1, 0.5), with a number
			// in slot 2, takes this branch.
			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Animator, int, float>(L, 1))
			{
				UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.ToObject(L, 1);
				// lua_tonumber is used without checks because CheckTypes has already matched the
				// types.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				float arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				SrpEngine.AnimatorUtility.SetLayerWeight(arg0, arg1, arg2);
				return 0;
			}

			// A string in slot 2 selects the string overload of SetLayerWeight.
			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Animator, string, float>(L, 1))
			{
				UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				float arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				SrpEngine.AnimatorUtility.SetLayerWeight(arg0, arg1, arg2);
				return 0;
			}

			// Any other count or mix of types, for example only two arguments, ends in a Lua error
			// with this message.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.AnimatorUtility.SetLayerWeight");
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
			// Play needs exactly four arguments: an Animator, a string and two numbers that are
			// truncated to int.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:Play");
			UnityEngine.Animator arg0 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			SrpEngine.AnimatorUtility.Play(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
