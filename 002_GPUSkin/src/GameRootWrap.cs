/*
 * Exposes the GameRoot component to Lua through the ToLua binding library so scripts can reach its
 * singleton, version and URL queries, bundle download routines, shader options, payment request
 * and lifecycle hooks. Register runs once per Lua state and maps each Lua-visible name to one
 * static callback in this class. Each callback reads and type-checks its arguments from the Lua
 * stack, calls the matching GameRoot member, pushes any result and returns how many values it
 * pushed. Any exception thrown on the way is turned into a Lua error, so a bad call from script
 * fails inside Lua rather than escaping into native code. Lua usually gets an object through the
 * Instance getter first and then calls members on it with colon syntax.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state; every member is static and works only on the Lua state pointer it is handed.
/// </summary>
public class GameRootWrap
{
	/// <summary>
	/// Must run between the state's other class registrations, because BeginClass opens a class
	/// table that each RegFunction and RegVar call adds to and EndClass closes; calls made outside
	/// that pair would not land on GameRoot.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base type lets Lua fall back to the base class's bound
		// members for any name this table does not define.
		L.BeginClass(typeof(GameRoot), typeof(UnityEngine.MonoBehaviour), null);
		// The Lua name string is the key scripts call by, so it must match the script side
		// exactly, including spellings such as DestoryLoaderView, GetBuildVersoin and
		// RequieNeedUseFullPath further down.
		L.RegFunction("GetPackageVersion", new LuaCSFunction(GameRootWrap.GetPackageVersion));
		L.RegFunction("Restart", new LuaCSFunction(GameRootWrap.Restart));
		L.RegFunction("PruneLuaBundles", new LuaCSFunction(GameRootWrap.PruneLuaBundles));
		L.RegFunction("SetBuglyUserID", new LuaCSFunction(GameRootWrap.SetBuglyUserID));
		L.RegFunction("GameRealExit", new LuaCSFunction(GameRootWrap.GameRealExit));
		L.RegFunction("DestoryLoaderView", new LuaCSFunction(GameRootWrap.DestoryLoaderView));
		L.RegFunction("OpenShaderCompileOptimize", new LuaCSFunction(GameRootWrap.OpenShaderCompileOptimize));
		L.RegFunction("OpenShaderPrecisionOptimize", new LuaCSFunction(GameRootWrap.OpenShaderPrecisionOptimize));
		L.RegFunction("SetWXDiskInterval", new LuaCSFunction(GameRootWrap.SetWXDiskInterval));
		L.RegFunction("PreDownloadLuaBundles", new LuaCSFunction(GameRootWrap.PreDownloadLuaBundles));
		L.RegFunction("DownloadLuaBundles", new LuaCSFunction(GameRootWrap.DownloadLuaBundles));
		L.RegFunction("PreDownloadGameLuaBundles", new LuaCSFunction(GameRootWrap.PreDownloadGameLuaBundles));
		L.RegFunction("DownloadGameLuaBundles", new LuaCSFunction(GameRootWrap.DownloadGameLuaBundles));
		L.RegFunction("PreDownloadGameScene", new LuaCSFunction(GameRootWrap.PreDownloadGameScene));
		L.RegFunction("RequieNeedUseFullPath", new LuaCSFunction(GameRootWrap.RequieNeedUseFullPath));
		L.RegFunction("WarmShader", new LuaCSFunction(GameRootWrap.WarmShader));
		L.RegFunction("GetBuildVersoin", new LuaCSFunction(GameRootWrap.GetBuildVersoin));
		L.RegFunction("GetAssetVersion", new LuaCSFunction(GameRootWrap.GetAssetVersion));
		L.RegFunction("GetUpdateUrl", new LuaCSFunction(GameRootWrap.GetUpdateUrl));
		L.RegFunction("GetQueryContent", new LuaCSFunction(GameRootWrap.GetQueryContent));
		L.RegFunction("OnEnterGameScene", new LuaCSFunction(GameRootWrap.OnEnterGameScene));
		L.RegFunction("OnStartRequireExtendedList", new LuaCSFunction(GameRootWrap.OnStartRequireExtendedList));
		L.RegFunction("OnExtendedListCreateSucc", new LuaCSFunction(GameRootWrap.OnExtendedListCreateSucc));
		L.RegFunction("AddLuaWarning", new LuaCSFunction(GameRootWrap.AddLuaWarning));
		L.RegFunction("GetFPSSampler", new LuaCSFunction(GameRootWrap.GetFPSSampler));
		L.RegFunction("GetDebugTrackback", new LuaCSFunction(GameRootWrap.GetDebugTrackback));
		L.RegFunction("Req360Pay", new LuaCSFunction(GameRootWrap.Req360Pay));
		L.RegFunction("OnLogin", new LuaCSFunction(GameRootWrap.OnLogin));
		L.RegFunction("SetLuaDelayGCEnable", new LuaCSFunction(GameRootWrap.SetLuaDelayGCEnable));
		// Registered with a getter and a null setter, so Lua can read Instance but cannot assign
		// it.
		L.RegVar("Instance", new LuaCSFunction(GameRootWrap.get_Instance), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, which ahead-of-time compiled builds
	/// need before a static method can be handed to the Lua runtime as a C function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPackageVersion(IntPtr L)
	{
		// Follows the Lua C function rule: the returned int is the number of values left on the
		// stack for the caller, here one integer on success.
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetPackageVersion");
			// A static member takes no self argument, so the expected count is zero; calling it
			// with colon syntax would pass the object and fail this check.
			ToLua.CheckArgsCount(L, 0);
			// The profiler sample ends here, before the GameRoot call, so it spans only the
			// argument check and not the work below.
			ToLuaProfile.AddProfileEndSample("l2c:GetPackageVersion");
			int packageVersion = GameRoot.GetPackageVersion();
			LuaDLL.lua_pushinteger(L, packageVersion);
			result = 1;
		}
		catch (Exception e)
		{
			// toluaL_exception reports the exception to Lua as an error; its return value is
			// passed straight back as this callback's result.
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Restart(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Restart");
			// For instance members Lua passes the object as argument 1, so the count includes
			// self: one means no other arguments.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Restart");
			// CheckObject makes sure slot 1 holds a GameRoot and raises a Lua error otherwise, so
			// a call made with a dot instead of a colon fails here.
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.Restart();
			// Nothing is pushed, so Lua sees no return values.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PruneLuaBundles(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PruneLuaBundles");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PruneLuaBundles");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.PruneLuaBundles();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBuglyUserID(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetBuglyUserID");
			// Two arguments: the GameRoot object and one string.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetBuglyUserID");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// CheckString raises a Lua error when slot 2 is not a string, so the name never
			// reaches SetBuglyUserID as another Lua type.
			string name = ToLua.CheckString(L, 2);
			gameRoot.SetBuglyUserID(name);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GameRealExit(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GameRealExit");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GameRealExit");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.GameRealExit();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DestoryLoaderView(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DestoryLoaderView");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DestoryLoaderView");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.DestoryLoaderView();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OpenShaderCompileOptimize(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenShaderCompileOptimize");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OpenShaderCompileOptimize");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.OpenShaderCompileOptimize();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OpenShaderPrecisionOptimize(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OpenShaderPrecisionOptimize");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OpenShaderPrecisionOptimize");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// The filter string is passed through unchanged; what it matches is up to
			// OpenShaderPrecisionOptimize.
			string filter = ToLua.CheckString(L, 2);
			gameRoot.OpenShaderPrecisionOptimize(filter);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetWXDiskInterval(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetWXDiskInterval");
			// Four slots: the object, then interval, max and limit.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetWXDiskInterval");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// luaL_checknumber returns a double, which is narrowed to float for the interval and
			// may lose precision.
			float interval = (float)LuaDLL.luaL_checknumber(L, 2);
			// Casting to int truncates toward zero, so a Lua value of 2.9 arrives as 2 and -2.9 as
			// -2; the same applies to limit below.
			int max = (int)LuaDLL.luaL_checknumber(L, 3);
			int limit = (int)LuaDLL.luaL_checknumber(L, 4);
			gameRoot.SetWXDiskInterval(interval, max, limit);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PreDownloadLuaBundles(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PreDownloadLuaBundles");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:PreDownloadLuaBundles");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// CheckDelegate wraps the Lua function in slot 2 as an Action<float>, so C# can call
			// back into Lua to report progress after this callback has already returned.
			Action<float> process = (Action<float>)ToLua.CheckDelegate<Action<float>>(L, 2);
			// The completion callback takes a bool, which lets Lua tell success from failure once
			// the download finishes.
			Action<bool> done = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			// Starts the work and returns at once with no value pushed; any result reaches Lua
			// only through the two delegates.
			gameRoot.PreDownloadLuaBundles(process, done);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadLuaBundles(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DownloadLuaBundles");
			// The same three-slot layout of object, progress delegate and done delegate is used by
			// all four bundle download wrappers.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DownloadLuaBundles");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			Action<float> process = (Action<float>)ToLua.CheckDelegate<Action<float>>(L, 2);
			Action<bool> done = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			gameRoot.DownloadLuaBundles(process, done);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PreDownloadGameLuaBundles(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PreDownloadGameLuaBundles");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:PreDownloadGameLuaBundles");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			Action<float> process = (Action<float>)ToLua.CheckDelegate<Action<float>>(L, 2);
			Action<bool> done = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			gameRoot.PreDownloadGameLuaBundles(process, done);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadGameLuaBundles(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DownloadGameLuaBundles");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DownloadGameLuaBundles");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			Action<float> process = (Action<float>)ToLua.CheckDelegate<Action<float>>(L, 2);
			Action<bool> done = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 3);
			gameRoot.DownloadGameLuaBundles(process, done);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PreDownloadGameScene(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PreDownloadGameScene");
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:PreDownloadGameScene");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// typeID is truncated to int the same way as the numeric arguments of
			// SetWXDiskInterval.
			int typeID = (int)LuaDLL.luaL_checknumber(L, 2);
			string sceneName = ToLua.CheckString(L, 3);
			// Both strings are required; passing nil for the sky box fails CheckString rather than
			// sending null to PreDownloadGameScene.
			string skyBoxName = ToLua.CheckString(L, 4);
			gameRoot.PreDownloadGameScene(typeID, sceneName, skyBoxName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RequieNeedUseFullPath(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:RequieNeedUseFullPath");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:RequieNeedUseFullPath");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// The bool is pushed back as a Lua boolean, so result is 1.
			bool useFullPath = gameRoot.RequieNeedUseFullPath();
			LuaDLL.lua_pushboolean(L, useFullPath);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WarmShader(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WarmShader");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:WarmShader");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// Slot 2 must be a ShaderVariantCollection and slot 3 a Material; either check raises
			// a Lua error on a mismatch before WarmShader runs.
			UnityEngine.ShaderVariantCollection sv = (UnityEngine.ShaderVariantCollection)ToLua.CheckObject(L, 2, typeof(UnityEngine.ShaderVariantCollection));
			UnityEngine.Material material = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			gameRoot.WarmShader(sv, material);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBuildVersoin(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetBuildVersoin");
			// Static getter with no arguments; the version string is pushed as a Lua string.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetBuildVersoin");
			string buildVersoin = GameRoot.GetBuildVersoin();
			LuaDLL.lua_pushstring(L, buildVersoin);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetVersion(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetAssetVersion");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetAssetVersion");
			// Same pattern as GetBuildVersoin: no arguments, one string result.
			string assetVersion = GameRoot.GetAssetVersion();
			LuaDLL.lua_pushstring(L, assetVersion);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUpdateUrl(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetUpdateUrl");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetUpdateUrl");
			// GetUpdateUrl and GetQueryContent below pass GameRoot's static string through as is,
			// and each pushes exactly one result.
			string updateUrl = GameRoot.GetUpdateUrl();
			LuaDLL.lua_pushstring(L, updateUrl);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetQueryContent(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetQueryContent");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:GetQueryContent");
			string queryContent = GameRoot.GetQueryContent();
			LuaDLL.lua_pushstring(L, queryContent);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEnterGameScene(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnEnterGameScene");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnEnterGameScene");
			// Static notification with no arguments and no results; Lua calls it on the class
			// rather than on Instance.
			GameRoot.OnEnterGameScene();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnStartRequireExtendedList(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnStartRequireExtendedList");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnStartRequireExtendedList");
			// OnStartRequireExtendedList and OnExtendedListCreateSucc below share this no-argument
			// static shape.
			GameRoot.OnStartRequireExtendedList();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnExtendedListCreateSucc(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnExtendedListCreateSucc");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnExtendedListCreateSucc");
			GameRoot.OnExtendedListCreateSucc();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddLuaWarning(IntPtr L)
	{
		int result;
		try
		{
			// This wrapper picks an overload by the number of stack slots instead of using
			// CheckArgsCount, so it takes one or two arguments, and it records no profiler sample.
			int num = LuaDLL.lua_gettop(L);
			// With only a message, the level defaults to the string "Low"; for example
			// AddLuaWarning("x") reaches GameRoot as ("x", "Low").
			if (num == 1)
			{
				string message = ToLua.CheckString(L, 1);
				GameRoot.AddLuaWarning(message, "Low");
				result = 0;
			}
			else if (num == 2)
			{
				string message2 = ToLua.CheckString(L, 1);
				string level = ToLua.CheckString(L, 2);
				GameRoot.AddLuaWarning(message2, level);
				result = 0;
			}
			else
			{
				// Zero arguments or more than two end here with a Lua error naming the method.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: GameRoot.AddLuaWarning");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetFPSSampler(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetFPSSampler");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetFPSSampler");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			FPSSampler fpssampler = gameRoot.GetFPSSampler();
			// PushSealed wraps the FPSSampler using the metatable registered for that type, so Lua
			// can call its bound members on the value it gets back.
			ToLua.PushSealed<FPSSampler>(L, fpssampler);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetDebugTrackback(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetDebugTrackback");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetDebugTrackback");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// The string returned by GetDebugTrackback is pushed unchanged as the single result.
			string debugTrackback = gameRoot.GetDebugTrackback();
			LuaDLL.lua_pushstring(L, debugTrackback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Req360Pay(IntPtr L)
	{
		int result;
		try
		{
			// Dispatches on the argument count, self included: six slots mean no pay link and
			// seven mean one is given.
			int num = LuaDLL.lua_gettop(L);
			if (num == 6)
			{
				GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
				ToLua.IsNull(gameRoot);
				// roleRMB and rechargeType are truncated to int, so fractional Lua values are cut
				// toward zero before the request is made.
				int roleRMB = (int)LuaDLL.luaL_checknumber(L, 2);
				int rechargeType = (int)LuaDLL.luaL_checknumber(L, 3);
				string userId = ToLua.CheckString(L, 4);
				string roleId = ToLua.CheckString(L, 5);
				string tipsMsg = ToLua.CheckString(L, 6);
				// Without a seventh argument the pay link passed on is the empty string, not null.
				gameRoot.Req360Pay(roleRMB, rechargeType, userId, roleId, tipsMsg, "");
				result = 0;
			}
			else if (num == 7)
			{
				GameRoot gameRoot2 = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
				ToLua.IsNull(gameRoot2);
				int roleRMB2 = (int)LuaDLL.luaL_checknumber(L, 2);
				int rechargeType2 = (int)LuaDLL.luaL_checknumber(L, 3);
				string userId2 = ToLua.CheckString(L, 4);
				string roleId2 = ToLua.CheckString(L, 5);
				string tipsMsg2 = ToLua.CheckString(L, 6);
				// The seventh slot must also be a string; nil here fails CheckString.
				string payLink = ToLua.CheckString(L, 7);
				gameRoot2.Req360Pay(roleRMB2, rechargeType2, userId2, roleId2, tipsMsg2, payLink);
				result = 0;
			}
			else
			{
				// Any other count, such as a call with only five values, raises a Lua error and
				// makes no request.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: GameRoot.Req360Pay");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnLogin(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnLogin");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnLogin");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			gameRoot.OnLogin();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLuaDelayGCEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLuaDelayGCEnable");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetLuaDelayGCEnable");
			GameRoot gameRoot = (GameRoot)ToLua.CheckObject(L, 1, typeof(GameRoot));
			ToLua.IsNull(gameRoot);
			// luaL_checkboolean requires an actual boolean in slot 2.
			bool isEnable = LuaDLL.luaL_checkboolean(L, 2);
			gameRoot.SetLuaDelayGCEnable(isEnable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Instance(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameRoot.Instance");
			// Pushes whatever GameRoot.Instance currently holds, using the GameRoot metatable so
			// Lua can call the members registered above on the value.
			ToLua.PushSealed<GameRoot>(L, GameRoot.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get GameRoot.Instance");
			// One value is always pushed on success, so the getter reports one result.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
}
