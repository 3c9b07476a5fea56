/*
 * Binds static members of WebGLDevice to Lua as functions on a class table whose base is object,
 * plus a platform variable that Lua can read and write. Each function binding checks the exact Lua
 * argument count inside a profiler sample. It then reads arguments by stack position from 1, calls
 * the C# method, and returns how many values it pushed: 0 for calls without a result, 1 for a
 * single value, 3 for the safe-area query. Results come back as booleans, floating numbers,
 * integers, strings, pushed C# objects or a Rect value. Callbacks arrive either as typed delegates
 * or as raw LuaFunction references. Any exception inside is handed to toluaL_exception, which
 * reports it to Lua as an error.
 */
using System;
using LuaInterface;

public class WebGLDeviceWrap
{
	/// <summary>
	/// The strings registered here are the names Lua code calls. They keep the C# spellings, such
	/// as DestoryAuthorizeButton and WX_SetClipboardData, so Lua callers must match them exactly.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLDevice), typeof(object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("IsInitialized", IsInitialized);
		L.RegFunction("IsUseDXT", IsUseDXT);
		L.RegFunction("IsWeb", IsWeb);
		L.RegFunction("IsMobileWeb", IsMobileWeb);
		L.RegFunction("IsIosWeb", IsIosWeb);
		L.RegFunction("IsPCWeb", IsPCWeb);
		L.RegFunction("IsAndroidWeb", IsAndroidWeb);
		L.RegFunction("IsAndroidWx", IsAndroidWx);
		L.RegFunction("IsIosWx", IsIosWx);
		L.RegFunction("IsWxDevTools", IsWxDevTools);
		L.RegFunction("IsWindowsWx", IsWindowsWx);
		L.RegFunction("IsAndroidByteGame", IsAndroidByteGame);
		L.RegFunction("IsIosByteGame", IsIosByteGame);
		L.RegFunction("IsAndroidMgc", IsAndroidMgc);
		L.RegFunction("IsIosMgc", IsIosMgc);
		L.RegFunction("IsCloudTest", IsCloudTest);
		L.RegFunction("CalcMemoryCapacity", CalcMemoryCapacity);
		L.RegFunction("IsLowMem", IsLowMem);
		L.RegFunction("GetWxDeviceInfo", GetWxDeviceInfo);
		L.RegFunction("GetSystemBatteryAsync", GetSystemBatteryAsync);
		L.RegFunction("GetWxSystemBattery", GetWxSystemBattery);
		L.RegFunction("GetWxSystemBatteryAsync", GetWxSystemBatteryAsync);
		L.RegFunction("GetWxSystem", GetWxSystem);
		L.RegFunction("GetWxPlatform", GetWxPlatform);
		L.RegFunction("GetWxSDKVersion", GetWxSDKVersion);
		L.RegFunction("GetWxAppId", GetWxAppId);
		L.RegFunction("WX_SetClipboardData", WX_SetClipboardData);
		L.RegFunction("GetScreenSafeArea", GetScreenSafeArea);
		L.RegFunction("GetBenchmarkLevel", GetBenchmarkLevel);
		L.RegFunction("GetQueryOptionsStrSync", GetQueryOptionsStrSync);
		L.RegFunction("SetLuaFocusFunction", SetLuaFocusFunction);
		L.RegFunction("SaveFile", SaveFile);
		L.RegFunction("DelFile", DelFile);
		L.RegFunction("IsExistABInWxCache", IsExistABInWxCache);
		L.RegFunction("IsExistFileInWxCache", IsExistFileInWxCache);
		L.RegFunction("TryLoadABInWxCache", TryLoadABInWxCache);
		L.RegFunction("WriteTextInWxCache", WriteTextInWxCache);
		L.RegFunction("WriteDecompressLzmaBytesInWxCache", WriteDecompressLzmaBytesInWxCache);
		L.RegFunction("TryLoadLzmaDecompressInWxCache", TryLoadLzmaDecompressInWxCache);
		L.RegFunction("TryLoadBytesInWxCache", TryLoadBytesInWxCache);
		L.RegFunction("GetWxSysScreenWidth", GetWxSysScreenWidth);
		L.RegFunction("GetWxSysScreenHeight", GetWxSysScreenHeight);
		L.RegFunction("CreateAuthorizeButton", CreateAuthorizeButton);
		L.RegFunction("DestoryAuthorizeButton", DestoryAuthorizeButton);
		L.RegFunction("ShowAuthorizeButton", ShowAuthorizeButton);
		L.RegFunction("HideAuthorizeButton", HideAuthorizeButton);
		L.RegFunction("HasAuthorizeButton", HasAuthorizeButton);
		L.RegFunction("OpenWXPrivacyContract", OpenWXPrivacyContract);
		L.RegFunction("TryGetWXAuthorizeState", TryGetWXAuthorizeState);
		L.RegFunction("GetHwQuickSystemInfo", GetHwQuickSystemInfo);
		L.RegFunction("GetDeviceModel", GetDeviceModel);
		L.RegFunction("GetDeviceSystem", GetDeviceSystem);
		L.RegFunction("GetMenuButtonBoundingClientRect", GetMenuButtonBoundingClientRect);
		L.RegFunction("OpenSetting", OpenSetting);
		L.RegFunction("ShowOpenSettingModal", ShowOpenSettingModal);
		// platform is registered as a variable rather than a function. Lua reads it like a field
		// through get_platform and assigns it through set_platform.
		L.RegVar("platform", get_platform, set_platform);
		L.EndClass();
	}

	/// <summary>
	/// Initialize takes no Lua arguments and pushes nothing, so it returns 0. Passing any argument
	/// makes CheckArgsCount reject the call before WebGLDevice.Initialize runs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			WebGLDevice.Initialize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The boolean from WebGLDevice.IsInitialized is pushed with lua_pushboolean, and returning 1
	/// tells Lua that one result is on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInitialized(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsInitialized");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsInitialized");
			bool o = WebGLDevice.IsInitialized();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsUseDXT has the same shape: no arguments, one boolean pushed, return 1. Lua therefore gets
	/// true or false rather than nil when the call succeeds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsUseDXT(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsUseDXT");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsUseDXT");
			bool o = WebGLDevice.IsUseDXT();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsWeb takes no arguments and gives one boolean result, the same shape as IsInitialized.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWeb(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWeb");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWeb");
			bool o = WebGLDevice.IsWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The platform queries from here through IsCloudTest share one shape. Each accepts no
	/// arguments, pushes one boolean and returns 1; only the WebGLDevice method called differs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsMobileWeb(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsMobileWeb");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsMobileWeb");
			bool o = WebGLDevice.IsMobileWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsIosWeb(IntPtr L)
	{
		try
		{
			// The label l2c:IsIosWeb identifies this binding in profiler captures, and the begin
			// and end calls enclose only the count check, not the query itself.
			ToLuaProfile.AddProfileBeginSample("l2c:IsIosWeb");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsIosWeb");
			bool o = WebGLDevice.IsIosWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsPCWeb returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsPCWeb(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsPCWeb");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsPCWeb");
			bool o = WebGLDevice.IsPCWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsAndroidWeb returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAndroidWeb(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsAndroidWeb");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsAndroidWeb");
			bool o = WebGLDevice.IsAndroidWeb();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsAndroidWx returns one boolean to Lua. The query runs after the profiler sample has already
	/// ended.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAndroidWx(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsAndroidWx");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsAndroidWx");
			bool o = WebGLDevice.IsAndroidWx();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsIosWx returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsIosWx(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsIosWx");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsIosWx");
			bool o = WebGLDevice.IsIosWx();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsWxDevTools returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWxDevTools(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWxDevTools");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWxDevTools");
			bool o = WebGLDevice.IsWxDevTools();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsWindowsWx returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWindowsWx(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsWindowsWx");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsWindowsWx");
			bool o = WebGLDevice.IsWindowsWx();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsAndroidByteGame returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAndroidByteGame(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsAndroidByteGame");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsAndroidByteGame");
			bool o = WebGLDevice.IsAndroidByteGame();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsIosByteGame returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsIosByteGame(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsIosByteGame");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsIosByteGame");
			bool o = WebGLDevice.IsIosByteGame();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsAndroidMgc returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsAndroidMgc(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsAndroidMgc");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsAndroidMgc");
			bool o = WebGLDevice.IsAndroidMgc();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsIosMgc returns one boolean to Lua and rejects any argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsIosMgc(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsIosMgc");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsIosMgc");
			bool o = WebGLDevice.IsIosMgc();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsCloudTest is the last of the boolean platform queries with the zero-argument, one-result
	/// shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsCloudTest(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsCloudTest");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsCloudTest");
			bool o = WebGLDevice.IsCloudTest();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CalcMemoryCapacity returns 0, so a Lua caller receives no value from it. Any effect stays
	/// inside WebGLDevice.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalcMemoryCapacity(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CalcMemoryCapacity");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:CalcMemoryCapacity");
			WebGLDevice.CalcMemoryCapacity();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// IsLowMem pushes the boolean from WebGLDevice.IsLowMem and returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsLowMem(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsLowMem");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsLowMem");
			bool o = WebGLDevice.IsLowMem();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The DeviceInfo result is pushed with ToLua.PushObject as a single C# object value, and
	/// returning 1 makes it the only result Lua sees.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxDeviceInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxDeviceInfo");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxDeviceInfo");
			WeChatWASM.DeviceInfo o = WebGLDevice.GetWxDeviceInfo();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The only argument must be a Lua function that converts to Action&lt;int&gt;. The binding
	/// returns 0, so nothing comes back directly; anything delivered must arrive through that
	/// delegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSystemBatteryAsync(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSystemBatteryAsync");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetSystemBatteryAsync");
			System.Action<int> arg0 = (System.Action<int>)ToLua.CheckDelegate<System.Action<int>>(L, 1);
			WebGLDevice.GetSystemBatteryAsync(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The double is pushed with lua_pushnumber, so Lua keeps any fraction: 87.5 arrives as 87.5,
	/// not 87.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSystemBattery(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSystemBattery");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSystemBattery");
			double o = WebGLDevice.GetWxSystemBattery();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This is like GetSystemBatteryAsync, but the Lua function is converted to
	/// Action&lt;double&gt;, so values passed to it can carry fractions.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSystemBatteryAsync(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSystemBatteryAsync");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSystemBatteryAsync");
			System.Action<double> arg0 = (System.Action<double>)ToLua.CheckDelegate<System.Action<double>>(L, 1);
			WebGLDevice.GetWxSystemBatteryAsync(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The string from GetWxSystem is pushed with lua_pushstring as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSystem(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSystem");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSystem");
			string o = WebGLDevice.GetWxSystem();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GetWxPlatform takes no arguments and returns one string pushed with lua_pushstring.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxPlatform(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxPlatform");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxPlatform");
			string o = WebGLDevice.GetWxPlatform();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GetWxSDKVersion takes no arguments and returns one string to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSDKVersion(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSDKVersion");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSDKVersion");
			string o = WebGLDevice.GetWxSDKVersion();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GetWxAppId takes no arguments and returns one string to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxAppId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxAppId");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxAppId");
			string o = WebGLDevice.GetWxAppId();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a string and then a Lua function. The function is passed on as a LuaFunction
	/// reference, not converted to a typed C# delegate as in the battery and authorize-button
	/// bindings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WX_SetClipboardData(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WX_SetClipboardData");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:WX_SetClipboardData");
			string arg0 = ToLua.CheckString(L, 1);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
			WebGLDevice.WX_SetClipboardData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly three Lua arguments must be present for the count check to pass. The results come
	/// only from the out parameters: the Rect is pushed with PushValue, then two integers, so Lua
	/// receives three values in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenSafeArea(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetScreenSafeArea");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:GetScreenSafeArea");
			UnityEngine.Rect arg0;
			int arg1;
			int arg2;
			WebGLDevice.GetScreenSafeArea(out arg0, out arg1, out arg2);
			ToLua.PushValue(L, arg0);
			LuaDLL.lua_pushinteger(L, arg1);
			LuaDLL.lua_pushinteger(L, arg2);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The int level is pushed with lua_pushinteger, so Lua sees an integer such as 3 rather than
	/// 3.0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBenchmarkLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetBenchmarkLevel");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetBenchmarkLevel");
			int o = WebGLDevice.GetBenchmarkLevel();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GetQueryOptionsStrSync takes no arguments and returns one string to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetQueryOptionsStrSync(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetQueryOptionsStrSync");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetQueryOptionsStrSync");
			string o = WebGLDevice.GetQueryOptionsStrSync();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The single argument must be a Lua function, and it is handed to WebGLDevice as a LuaFunction
	/// reference.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLuaFocusFunction(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLuaFocusFunction");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetLuaFocusFunction");
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			WebGLDevice.SetLuaFocusFunction(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// SaveFile needs exactly two strings, which are forwarded in stack order, and it returns
	/// nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveFile(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SaveFile");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SaveFile");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLDevice.SaveFile(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// DelFile needs exactly one string and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelFile(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DelFile");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DelFile");
			string arg0 = ToLua.CheckString(L, 1);
			WebGLDevice.DelFile(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two strings in stack order and returns one boolean from the cache lookup.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsExistABInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsExistABInWxCache");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:IsExistABInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool o = WebGLDevice.IsExistABInWxCache(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one string and returns one boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsExistFileInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsExistFileInWxCache");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:IsExistFileInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			bool o = WebGLDevice.IsExistFileInWxCache(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs five arguments in this order: three strings, a boolean, then a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryLoadABInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TryLoadABInWxCache");
			ToLua.CheckArgsCount(L, 5);
			ToLuaProfile.AddProfileEndSample("l2c:TryLoadABInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
			// The fifth argument is truncated toward zero, so 2.6 becomes 2 before the call.
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			UnityEngine.AssetBundle o = WebGLDevice.TryLoadABInWxCache(arg0, arg1, arg2, arg3, arg4);
			// The AssetBundle is pushed with ToLua.Push as the single result.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// WriteTextInWxCache takes two strings and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteTextInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WriteTextInWxCache");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:WriteTextInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLDevice.WriteTextInWxCache(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs two strings and then a SharedBuffer at position 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteDecompressLzmaBytesInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WriteDecompressLzmaBytesInWxCache");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:WriteDecompressLzmaBytesInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// CheckObject is given the exact SharedBuffer type, so userdata of another type at
			// position 3 is rejected.
			SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer arg2 = (SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer)ToLua.CheckObject(L, 3, typeof(SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer));
			WebGLDevice.WriteDecompressLzmaBytesInWxCache(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a string and a SharedBuffer, and pushes the int result with lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryLoadLzmaDecompressInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TryLoadLzmaDecompressInWxCache");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:TryLoadLzmaDecompressInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer arg1 = (SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer)ToLua.CheckObject(L, 2, typeof(SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer));
			int o = WebGLDevice.TryLoadLzmaDecompressInWxCache(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Has the same argument and result shape as TryLoadLzmaDecompressInWxCache, but calls
	/// TryLoadBytesInWxCache.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryLoadBytesInWxCache(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TryLoadBytesInWxCache");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:TryLoadBytesInWxCache");
			string arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer arg1 = (SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer)ToLua.CheckObject(L, 2, typeof(SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer));
			int o = WebGLDevice.TryLoadBytesInWxCache(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one integer from GetWxSysScreenWidth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSysScreenWidth(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSysScreenWidth");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSysScreenWidth");
			int o = WebGLDevice.GetWxSysScreenWidth();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one integer from GetWxSysScreenHeight.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWxSysScreenHeight(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetWxSysScreenHeight");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetWxSysScreenHeight");
			int o = WebGLDevice.GetWxSysScreenHeight();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs four numbers and then a Lua function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateAuthorizeButton(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CreateAuthorizeButton");
			ToLua.CheckArgsCount(L, 5);
			ToLuaProfile.AddProfileEndSample("l2c:CreateAuthorizeButton");
			// Each of the four numbers is truncated toward zero, for example 12.9 becomes 12 and
			// -0.5 becomes 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			// The fifth argument is converted to Action<string[]>, so a Lua handler given this way
			// receives a string array.
			System.Action<string[]> arg4 = (System.Action<string[]>)ToLua.CheckDelegate<System.Action<string[]>>(L, 5);
			WebGLDevice.CreateAuthorizeButton(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The name keeps the spelling DestoryAuthorizeButton. The binding takes no arguments and
	/// returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestoryAuthorizeButton(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DestoryAuthorizeButton");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:DestoryAuthorizeButton");
			WebGLDevice.DestoryAuthorizeButton();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// ShowAuthorizeButton takes no arguments and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowAuthorizeButton(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ShowAuthorizeButton");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:ShowAuthorizeButton");
			WebGLDevice.ShowAuthorizeButton();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// HideAuthorizeButton takes no arguments and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideAuthorizeButton(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:HideAuthorizeButton");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:HideAuthorizeButton");
			WebGLDevice.HideAuthorizeButton();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one boolean from HasAuthorizeButton.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasAuthorizeButton(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:HasAuthorizeButton");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:HasAuthorizeButton");
			bool o = WebGLDevice.HasAuthorizeButton();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// OpenWXPrivacyContract takes no arguments and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenWXPrivacyContract(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenWXPrivacyContract");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OpenWXPrivacyContract");
			WebGLDevice.OpenWXPrivacyContract();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The one argument must be a Lua function, and it is passed on as a LuaFunction reference. The
	/// binding itself returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetWXAuthorizeState(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:TryGetWXAuthorizeState");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:TryGetWXAuthorizeState");
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			WebGLDevice.TryGetWXAuthorizeState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The RTSystemInfo result is pushed with ToLua.PushObject as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHwQuickSystemInfo(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetHwQuickSystemInfo");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetHwQuickSystemInfo");
			CRWASM.RTSystemInfo o = WebGLDevice.GetHwQuickSystemInfo();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one string from GetDeviceModel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceModel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetDeviceModel");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetDeviceModel");
			string o = WebGLDevice.GetDeviceModel();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns one string from GetDeviceSystem.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDeviceSystem(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetDeviceSystem");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetDeviceSystem");
			string o = WebGLDevice.GetDeviceSystem();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The ClientRect result is pushed with ToLua.PushObject as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMenuButtonBoundingClientRect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetMenuButtonBoundingClientRect");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetMenuButtonBoundingClientRect");
			WeChatWASM.ClientRect o = WebGLDevice.GetMenuButtonBoundingClientRect();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// OpenSetting takes no arguments and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenSetting(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenSetting");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OpenSetting");
			WebGLDevice.OpenSetting();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly two strings, forwarded in stack order, and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowOpenSettingModal(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ShowOpenSettingModal");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ShowOpenSettingModal");
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			WebGLDevice.ShowOpenSettingModal(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This getter does not check the argument count. Here the profiler sample encloses the push
	/// itself, not an argument check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_platform(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WebGLDevice.platform");
			LuaDLL.lua_pushstring(L, WebGLDevice.platform);
			ToLuaProfile.AddProfileEndSample("l2c:get WebGLDevice.platform");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The new value is read from stack position 2, and position 1 is not read. A non-string value
	/// raises an error before platform changes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_platform(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set WebGLDevice platform");
			string arg0 = ToLua.CheckString(L, 2);
			WebGLDevice.platform = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WebGLDevice platform");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
