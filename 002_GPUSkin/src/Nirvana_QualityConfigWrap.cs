/*
 * Exposes the static quality settings of Nirvana.QualityConfig to Lua. Register declares the
 * class, with ScriptableObject as its base on the Lua side, and maps each Lua-visible name to one
 * of the callbacks below. Each callback reads its arguments from the Lua stack, calls the matching
 * static member, pushes any result and returns how many values it pushed. ListenQualityChanged
 * returns a linked-list node that the script must keep, because UnlistenQualtiy takes that same
 * node to remove the subscription. Any C# exception is turned into a Lua error rather than
 * crossing back into the native Lua runtime.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_QualityConfigWrap
{
	/// <summary>
	/// The names registered here are the ones scripts call, so UnlistenQualtiy must keep this
	/// spelling on both sides. The RegFunction and RegVar calls only attach to the class while they
	/// sit between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.QualityConfig), typeof(UnityEngine.ScriptableObject));
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("ListenQualityChanged", ListenQualityChanged);
		L.RegFunction("UnlistenQualtiy", UnlistenQualtiy);
		L.RegFunction("SetMainCameraScale", SetMainCameraScale);
		L.RegFunction("SetIsUseUILod", SetIsUseUILod);
		L.RegVar("Instance", get_Instance, set_Instance);
		L.RegVar("QualityLevel", get_QualityLevel, set_QualityLevel);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnGameStop(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			// Raises a Lua error unless exactly zero arguments were passed, so a call with stray
			// arguments fails instead of silently ignoring them.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			Nirvana.QualityConfig.OnGameStop();
			return 0;
		}
		catch(Exception e)
		{
			// toluaL_exception reports the exception as a Lua error, and its return value is what
			// the callback hands back to the runtime.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ListenQualityChanged(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenQualityChanged");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ListenQualityChanged");
			// Wraps the Lua function in slot 1 as a System.Action that QualityConfig can store and
			// invoke later.
			System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 1);
			System.Collections.Generic.LinkedListNode<System.Action> o = Nirvana.QualityConfig.ListenQualityChanged(arg0);
			// The node is the subscription handle. Returning 1 tells Lua that exactly one value,
			// this node, is on the stack.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnlistenQualtiy(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnlistenQualtiy");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:UnlistenQualtiy");
			// Expects the exact node that ListenQualityChanged returned; any other object fails
			// the type check and raises an error.
			System.Collections.Generic.LinkedListNode<System.Action> arg0 = (System.Collections.Generic.LinkedListNode<System.Action>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.LinkedListNode<System.Action>));
			Nirvana.QualityConfig.UnlistenQualtiy(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetMainCameraScale(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMainCameraScale");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetMainCameraScale");
			// Lua numbers arrive as doubles and are narrowed to float here; a non-number argument
			// raises an error.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			Nirvana.QualityConfig.SetMainCameraScale(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsUseUILod(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsUseUILod");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsUseUILod");
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
			Nirvana.QualityConfig.SetIsUseUILod(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.QualityConfig.Instance");
			LuaInterface.ToLua.PushSealed(L, Nirvana.QualityConfig.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.QualityConfig.Instance");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_QualityLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.QualityConfig.QualityLevel");
			LuaInterface.LuaDLL.lua_pushinteger(L, Nirvana.QualityConfig.QualityLevel);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.QualityConfig.QualityLevel");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.QualityConfig Instance");
			// A property setter receives the new value in slot 2, after the receiver in slot 1. An
			// object that is not a QualityConfig fails the check.
			Nirvana.QualityConfig arg0 = (Nirvana.QualityConfig)LuaInterface.ToLua.CheckObject(L, 2, typeof(Nirvana.QualityConfig));
			Nirvana.QualityConfig.Instance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.QualityConfig Instance");
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_QualityLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.QualityConfig QualityLevel");
			// The cast truncates toward zero, so 2.9 from Lua stores level 2 and -1.5 stores -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Nirvana.QualityConfig.QualityLevel = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.QualityConfig QualityLevel");
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
