/*
 * Gives Lua the same six audio calls for a second audio class, through the same ToLua pattern as
 * the other audio wrapper. Volume, background music by id or by string, and stop calls take plain
 * values. PlayAudioClipInId returns that class's own nested ClipItem, which is the only value
 * StopAudioClip accepts. Each callback validates its argument count and types first, and any C#
 * exception becomes a Lua error.
 */
using System;
using LuaInterface;

public class WebGLOPPOAudioWrap
{
	/// <summary>
	/// The Lua names here match the other audio wrapper, so Lua code can address either class with
	/// the same method names.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLOPPOAudio), typeof(System.Object), null);
		L.RegFunction("SetVolume", SetVolume);
		L.RegFunction("PlayBgmInId", PlayBgmInId);
		L.RegFunction("PlayBgm", PlayBgm);
		L.RegFunction("StopBgm", StopBgm);
		L.RegFunction("PlayAudioClipInId", PlayAudioClipInId);
		L.RegFunction("StopAudioClip", StopAudioClip);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetVolume");
			// Two arguments are required. The first is narrowed from double to float and the
			// second must be a Lua boolean.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetVolume");
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLOPPOAudio.SetVolume(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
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
			// Fractional ids are truncated toward zero, so 5.5 becomes 5.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLOPPOAudio.PlayBgmInId(arg0);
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
			// The single argument is read as a C# string.
			string arg0 = ToLua.CheckString(L, 1);
			WebGLOPPOAudio.PlayBgm(arg0);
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
			// This callback rejects any argument.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StopBgm");
			WebGLOPPOAudio.StopBgm();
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
			// The clip id is truncated to int, the flag must be a boolean, and the third value
			// becomes a System.Action callback.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:PlayAudioClipInId");
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			WebGLOPPOAudio.ClipItem o = WebGLOPPOAudio.PlayAudioClipInId(arg0, arg1, arg2);
			// The ClipItem is handed to Lua as userdata. It has this class's nested type, not the
			// other audio class's.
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
			// Only a ClipItem of this class's nested type passes the check. Anything else raises a
			// Lua error.
			WebGLOPPOAudio.ClipItem arg0 = (WebGLOPPOAudio.ClipItem)ToLua.CheckObject<WebGLOPPOAudio.ClipItem>(L, 1);
			WebGLOPPOAudio.StopAudioClip(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
