/*
 * Exposes the static audio calls of WebGLHWQuickAudio to Lua through ToLua. Register opens a Lua
 * class table for the type and binds six names to the static callbacks below. Each callback checks
 * the Lua argument count and types, converts them to C# values and forwards them to the matching
 * static method. It then returns how many results it pushed onto the Lua stack. PlayAudioClipInId
 * gives Lua a ClipItem object, which Lua holds until it passes it back to StopAudioClip to stop
 * that clip. C# exceptions are turned into Lua errors instead of leaving the callback.
 */
using System;
using LuaInterface;

public class WebGLHWQuickAudioWrap
{
	/// <summary>
	/// New bindings go between BeginClass and EndClass. The quoted string is the name Lua sees, and
	/// it need not match the C# callback.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLHWQuickAudio), typeof(System.Object), null);
		L.RegFunction("SetVolume", SetVolume);
		L.RegFunction("PlayBgmInId", PlayBgmInId);
		L.RegFunction("PlayBgm", PlayBgm);
		L.RegFunction("StopBgm", StopBgm);
		L.RegFunction("PlayAudioClipInId", PlayAudioClipInId);
		L.RegFunction("StopAudioClip", StopAudioClip);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled builds hand this static method to native Lua as a
	/// callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetVolume");
			// Exactly two arguments, a volume number and a flag, are required. Any other count
			// raises a Lua error before anything is converted.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetVolume");
			// The Lua number arrives as a double and is narrowed to float. A non-number in slot 1
			// raises a Lua error.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLHWQuickAudio.SetVolume(arg0, arg1);
			// Returning 0 tells Lua that no values were pushed.
			return 0;
		}
		catch(Exception e)
		{
			// toluaL_exception raises the C# exception as a Lua error, so the Lua caller sees a
			// failure rather than a result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgmInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgmInId");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgmInId");
			// The cast truncates toward zero, so an id of 3.7 from Lua becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLHWQuickAudio.PlayBgmInId(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgm(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgm");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgm");
			// Slot 1 is read as a C# string path or name for the background track.
			string arg0 = ToLua.CheckString(L, 1);
			WebGLHWQuickAudio.PlayBgm(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopBgm(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopBgm");
			// A count of zero is required, so passing any argument is an error.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StopBgm");
			WebGLHWQuickAudio.StopBgm();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAudioClipInId(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayAudioClipInId");
			// Three arguments are required: a clip id, a flag, and a Lua function used as a
			// callback.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:PlayAudioClipInId");
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			// The Lua function is wrapped as a System.Action so the C# side can call back into Lua
			// later.
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			WebGLHWQuickAudio.ClipItem o = WebGLHWQuickAudio.PlayAudioClipInId(arg0, arg1, arg2);
			// The ClipItem goes to Lua as userdata, and returning 1 reports one result. Lua keeps
			// this value to pass to StopAudioClip.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAudioClip(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopAudioClip");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopAudioClip");
			// Slot 1 must hold a ClipItem, such as the one PlayAudioClipInId returned. Other
			// values raise a Lua error.
			WebGLHWQuickAudio.ClipItem arg0 = (WebGLHWQuickAudio.ClipItem)ToLua.CheckObject<WebGLHWQuickAudio.ClipItem>(L, 1);
			WebGLHWQuickAudio.StopAudioClip(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
