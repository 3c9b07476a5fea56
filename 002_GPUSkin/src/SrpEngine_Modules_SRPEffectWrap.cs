/*
 * Exposes four instance methods of SrpEngine.Modules.SRPEffect to Lua and declares MonoBehaviour
 * as the class's base. Register must run on a LuaState before scripts can reach them. Each
 * callback reads the effect component from stack slot 1 (the self of a colon call), converts any
 * further argument, forwards the call and returns the number of values it pushed.
 */
using System;
using LuaInterface;

public class SrpEngine_Modules_SRPEffectWrap
{
	/// <summary>
	/// Each RegFunction between BeginClass and EndClass binds a name that Lua can see to one of the
	/// static callbacks below. A callback that is not listed here cannot be reached from Lua.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.Modules.SRPEffect), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("DisableOptimizeInUI", DisableOptimizeInUI);
		L.RegFunction("ResumeOptimizeInUI", ResumeOptimizeInUI);
		L.RegFunction("SetOverrideQualityLevel", SetOverrideQualityLevel);
		L.RegFunction("SetHideParticleSystem", SetHideParticleSystem);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisableOptimizeInUI(IntPtr L)
	{
		// An exception from an argument check or from the component becomes a Lua error through
		// toluaL_exception and does not escape into native code.
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DisableOptimizeInUI");
			// The only argument is the SRPEffect itself, so Lua must call
			// effect:DisableOptimizeInUI(). A dot call with no self fails this count check.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DisableOptimizeInUI");
			SrpEngine.Modules.SRPEffect obj = (SrpEngine.Modules.SRPEffect)ToLua.CheckObject<SrpEngine.Modules.SRPEffect>(L, 1);
			ToLua.IsNull(obj);
			obj.DisableOptimizeInUI();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResumeOptimizeInUI(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResumeOptimizeInUI");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ResumeOptimizeInUI");
			SrpEngine.Modules.SRPEffect obj = (SrpEngine.Modules.SRPEffect)ToLua.CheckObject<SrpEngine.Modules.SRPEffect>(L, 1);
			ToLua.IsNull(obj);
			obj.ResumeOptimizeInUI();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetOverrideQualityLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetOverrideQualityLevel");
			// There are two slots, self and the level. luaL_checknumber raises a Lua error for a
			// non-number, and the cast to Int32 truncates toward zero, so 2.9 arrives as 2.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetOverrideQualityLevel");
			SrpEngine.Modules.SRPEffect obj = (SrpEngine.Modules.SRPEffect)ToLua.CheckObject<SrpEngine.Modules.SRPEffect>(L, 1);
			ToLua.IsNull(obj);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.SetOverrideQualityLevel(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetHideParticleSystem(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetHideParticleSystem");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetHideParticleSystem");
			SrpEngine.Modules.SRPEffect obj = (SrpEngine.Modules.SRPEffect)ToLua.CheckObject<SrpEngine.Modules.SRPEffect>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold a Lua boolean, and any other type raises a Lua error before
			// SetHideParticleSystem is called.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetHideParticleSystem(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
