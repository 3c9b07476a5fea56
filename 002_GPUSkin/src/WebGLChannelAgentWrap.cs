/* Generate By ToLua
 * Don't Edit This File!
 */
using LuaInterface;

/// <summary>
/// Exposes WebGLChannelAgent to Lua: platform checks, query and channel data, frame rate and pixel
/// ratio settings, login and logout calls, and four delegate fields that Lua can read or replace.
/// </summary>
public class WebGLChannelAgentWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Functions are registered with RegFunction and the delegate fields with RegVar getter and
		// setter pairs; all of it must sit between BeginClass and EndClass.
		L.BeginClass(typeof(WebGLChannelAgent), typeof(object));
		L.RegFunction("IsWeixin", IsWeixin);
		L.RegFunction("IsQQ", IsQQ);
		L.RegFunction("IsHwQuick", IsHwQuick);
		L.RegFunction("IsOPPO", IsOPPO);
		L.RegFunction("IsMgc", IsMgc);
		L.RegFunction("IsByteGame", IsByteGame);
		L.RegFunction("IsWeb", IsWeb);
		L.RegFunction("IsAndroidApp", IsAndroidApp);
		L.RegFunction("IsIOSApp", IsIOSApp);
		L.RegFunction("IsWindows", IsWindows);
		L.RegFunction("NeedSDK", NeedSDK);
		L.RegFunction("GetPlatType", GetPlatType);
		L.RegFunction("GetQueryUrls", GetQueryUrls);
		L.RegFunction("GetChannelID", GetChannelID);
		L.RegFunction("SetTargetFramerate", SetTargetFramerate);
		L.RegFunction("GetDefaultPixelRatio", GetDefaultPixelRatio);
		L.RegFunction("SetDevicePixelRatio", SetDevicePixelRatio);
		L.RegFunction("Login", Login);
		L.RegFunction("Logout", Logout);
		L.RegFunction("IsOpenProfile", IsOpenProfile);
		// Each RegVar pairs a getter and a setter for one static delegate field, so reading the
		// field in Lua runs the get_ callback and assigning to it runs the set_ callback.
		L.RegVar("LoginEvent", get_LoginEvent, set_LoginEvent);
		L.RegVar("LoginEvent2", get_LoginEvent2, set_LoginEvent2);
		L.RegVar("LogoutEvent", get_LogoutEvent, set_LogoutEvent);
		L.RegVar("FromJSCallbackEvent", get_FromJSCallbackEvent, set_FromJSCallbackEvent);
		L.EndClass();
	}

	/// <summary>
	/// Like every callback here, it returns the number of results pushed onto the Lua stack: 1 for
	/// queries and getters, 0 for setters and actions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsWeixin(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWeixin");
			// Passing any argument makes CheckArgsCount fail before WebGLChannelAgent is queried.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWeixin");
			bool o = WebGLChannelAgent.IsWeixin();
			// The C# bool becomes a Lua boolean, the single result counted by the return 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			// An exception from the platform check is reported to Lua as an error, not thrown
			// across the native call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsQQ(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsQQ");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsQQ");
			bool o = WebGLChannelAgent.IsQQ();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsHwQuick(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsHwQuick");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsHwQuick");
			bool o = WebGLChannelAgent.IsHwQuick();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsOPPO(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsOPPO");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsOPPO");
			bool o = WebGLChannelAgent.IsOPPO();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsMgc(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsMgc");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsMgc");
			bool o = WebGLChannelAgent.IsMgc();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsByteGame(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsByteGame");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsByteGame");
			bool o = WebGLChannelAgent.IsByteGame();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsWeb(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWeb");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWeb");
			bool o = WebGLChannelAgent.IsWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsAndroidApp(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsAndroidApp");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsAndroidApp");
			bool o = WebGLChannelAgent.IsAndroidApp();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsIOSApp(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsIOSApp");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsIOSApp");
			bool o = WebGLChannelAgent.IsIOSApp();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsWindows(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWindows");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWindows");
			bool o = WebGLChannelAgent.IsWindows();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int NeedSDK(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:NeedSDK");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The profile sample ends before NeedSDK runs, so, as in the other functions, it
			// covers only the argument check.
			ToLuaProfile.AddProfileEndSample("l2c:NeedSDK");
			bool o = WebGLChannelAgent.NeedSDK();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatType(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetPlatType");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetPlatType");
			// The platform type is an enum from SrpEngine.WebGL, so it is converted to a number
			// before it reaches Lua.
			SrpEngine.WebGL.WebGLPlatType o = WebGLChannelAgent.GetPlatType();
			// Lua gets the enum's int value plus 210000, not the enum itself; for example an enum
			// value of 3 is pushed as 210003, so Lua code must compare against the offset numbers.
			LuaInterface.ToLua.Push(L, 210000 + (int)o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetQueryUrls(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetQueryUrls");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetQueryUrls");
			// The string array goes back through ToLua.Push's string[] overload as one result.
			System.String[] o = WebGLChannelAgent.GetQueryUrls();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetChannelID(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetChannelID");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetChannelID");
			System.String o = WebGLChannelAgent.GetChannelID();
			// The channel id goes back as a plain Lua string.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetTargetFramerate(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetTargetFramerate");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetTargetFramerate");
			// The frame rate is truncated to int, so 29.97 from Lua becomes 29.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLChannelAgent.SetTargetFramerate(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDefaultPixelRatio(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetDefaultPixelRatio");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetDefaultPixelRatio");
			System.Single o = WebGLChannelAgent.GetDefaultPixelRatio();
			// The float widens to a Lua number without loss.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetDevicePixelRatio(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetDevicePixelRatio");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetDevicePixelRatio");
			// The ratio is narrowed from the Lua number to float before it reaches
			// WebGLChannelAgent.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			WebGLChannelAgent.SetDevicePixelRatio(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Login(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Login");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Login");
			// Login takes exactly one string argument; a call with none or with two fails in
			// CheckArgsCount.
			System.String arg0 = ToLua.CheckString(L, 1);
			WebGLChannelAgent.Login(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Logout(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Logout");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Logout");
			// Logout also takes one string, unlike the no-argument platform checks.
			System.String arg0 = ToLua.CheckString(L, 1);
			WebGLChannelAgent.Logout(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsOpenProfile(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsOpenProfile");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsOpenProfile");
			// The result is pushed as a Lua boolean, like the other Is checks.
			bool o = WebGLChannelAgent.IsOpenProfile();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LoginEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WebGLChannelAgent.LoginEvent");
			// Getters push the current delegate, and here the profile sample wraps the push
			// itself, unlike in the function callbacks.
			LuaInterface.ToLua.Push(L, WebGLChannelAgent.LoginEvent);
			ToLuaProfile.AddProfileEndSample("l2c:get WebGLChannelAgent.LoginEvent");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LoginEvent2(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WebGLChannelAgent.LoginEvent2");
			// LoginEvent2 is read the same way as LoginEvent; both are Action<string>.
			LuaInterface.ToLua.Push(L, WebGLChannelAgent.LoginEvent2);
			ToLuaProfile.AddProfileEndSample("l2c:get WebGLChannelAgent.LoginEvent2");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_LogoutEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WebGLChannelAgent.LogoutEvent");
			LuaInterface.ToLua.Push(L, WebGLChannelAgent.LogoutEvent);
			ToLuaProfile.AddProfileEndSample("l2c:get WebGLChannelAgent.LogoutEvent");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_FromJSCallbackEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WebGLChannelAgent.FromJSCallbackEvent");
			// FromJSCallbackEvent is an Action that takes a string array, so the same Push call
			// handles a different delegate type.
			LuaInterface.ToLua.Push(L, WebGLChannelAgent.FromJSCallbackEvent);
			ToLuaProfile.AddProfileEndSample("l2c:get WebGLChannelAgent.FromJSCallbackEvent");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_LoginEvent(System.IntPtr L)
	{
		try
		{
			// Setters check no argument count; the new value is read from stack index 2.
			ToLuaProfile.AddProfileBeginSample("l2c:set WebGLChannelAgent LoginEvent");
			// CheckDelegate turns the Lua function into an Action<string>; the field is assigned,
			// not added to, so any handler set before is replaced.
			WebGLChannelAgent.LoginEvent = (System.Action<System.String>)LuaInterface.ToLua.CheckDelegate<System.Action<System.String>>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set WebGLChannelAgent LoginEvent");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_LoginEvent2(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set WebGLChannelAgent LoginEvent2");
			// The same replacement rule holds for LoginEvent2: one assignment from Lua leaves only
			// the new handler.
			WebGLChannelAgent.LoginEvent2 = (System.Action<System.String>)LuaInterface.ToLua.CheckDelegate<System.Action<System.String>>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set WebGLChannelAgent LoginEvent2");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_LogoutEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set WebGLChannelAgent LogoutEvent");
			// Assigning LogoutEvent from Lua likewise discards the earlier handler.
			WebGLChannelAgent.LogoutEvent = (System.Action<System.String>)LuaInterface.ToLua.CheckDelegate<System.Action<System.String>>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set WebGLChannelAgent LogoutEvent");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_FromJSCallbackEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set WebGLChannelAgent FromJSCallbackEvent");
			// The Lua function here must accept a string array to match Action<string[]>;
			// CheckDelegate converts it before the field is replaced.
			WebGLChannelAgent.FromJSCallbackEvent = (System.Action<System.String[]>)LuaInterface.ToLua.CheckDelegate<System.Action<System.String[]>>(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set WebGLChannelAgent FromJSCallbackEvent");
			return 0;
		}
		catch (System.Exception e)
		{
			// A failed conversion in CheckDelegate lands here and becomes a Lua error, and the
			// assignment never runs, so the field keeps its old value.
			return LuaDLL.toluaL_exception(L, e);
		}
	}


}
