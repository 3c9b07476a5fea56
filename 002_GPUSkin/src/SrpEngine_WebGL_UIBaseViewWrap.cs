/*
 * Exposes five instance methods of a UIBaseView component to Lua. Each wrapper takes the view from
 * slot 1, so Lua calls them with method syntax such as view:OnOpen(), reads any further argument
 * from slot 2 and forwards the call without returning values. Argument counts include the view
 * itself, which is why each one-argument setter checks for two.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_UIBaseViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.UIBaseView), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnOpen", OnOpen);
		L.RegFunction("OnClose", OnClose);
		L.RegFunction("SetMaskBgActive", SetMaskBgActive);
		L.RegFunction("SetBgType", SetBgType);
		L.RegFunction("SetMaskBgAlpha", SetMaskBgAlpha);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnOpen(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnOpen");
			// One, the view itself; OnOpen takes nothing else.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnOpen");
			// Slot 1 is checked against UIBaseView; a value of another type raises a Lua error.
			SrpEngine.WebGL.UIBaseView obj = (SrpEngine.WebGL.UIBaseView)ToLua.CheckObject<SrpEngine.WebGL.UIBaseView>(L, 1);
			ToLua.IsNull(obj);
			obj.OnOpen();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnClose(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnClose");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnClose");
			// OnClose uses the same self-only check as OnOpen.
			SrpEngine.WebGL.UIBaseView obj = (SrpEngine.WebGL.UIBaseView)ToLua.CheckObject<SrpEngine.WebGL.UIBaseView>(L, 1);
			ToLua.IsNull(obj);
			obj.OnClose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaskBgActive(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMaskBgActive");
			// Two: the view at slot 1 and the flag at slot 2.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetMaskBgActive");
			SrpEngine.WebGL.UIBaseView obj = (SrpEngine.WebGL.UIBaseView)ToLua.CheckObject<SrpEngine.WebGL.UIBaseView>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetMaskBgActive(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBgType(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetBgType");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetBgType");
			SrpEngine.WebGL.UIBaseView obj = (SrpEngine.WebGL.UIBaseView)ToLua.CheckObject<SrpEngine.WebGL.UIBaseView>(L, 1);
			ToLua.IsNull(obj);
			// The background type is taken as a whole number; a fractional Lua value is truncated,
			// so 2.9 selects 2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetBgType(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaskBgAlpha(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMaskBgAlpha");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetMaskBgAlpha");
			SrpEngine.WebGL.UIBaseView obj = (SrpEngine.WebGL.UIBaseView)ToLua.CheckObject<SrpEngine.WebGL.UIBaseView>(L, 1);
			ToLua.IsNull(obj);
			// The alpha keeps its fraction but narrows from double to float, so 0.5 arrives as
			// 0.5f.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMaskBgAlpha(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
