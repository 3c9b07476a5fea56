/*
 * Exposes WebGLWebAudio's static audio API to Lua: Initialize, volume control, background music
 * started by numeric id or by string, and clips that return an AudioSourceItem. PlayAudioClipInId
 * pushes that item to Lua as an object reference, and StopAudioClip takes the same object back in
 * slot 1. Lua therefore has to keep the returned handle in order to stop a clip later. Exceptions
 * raised by the audio code reach Lua as errors.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLWebAudioWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLWebAudio), typeof(System.Object));
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("SetVolume", SetVolume);
		L.RegFunction("PlayBgmInId", PlayBgmInId);
		L.RegFunction("PlayBgm", PlayBgm);
		L.RegFunction("StopBgm", StopBgm);
		L.RegFunction("PlayAudioClipInId", PlayAudioClipInId);
		L.RegFunction("StopAudioClip", StopAudioClip);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			SrpEngine.WebGL.WebGLWebAudio.Initialize();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetVolume");
			// SetVolume requires exactly two arguments: a number narrowed to float and a boolean.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetVolume");
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			SrpEngine.WebGL.WebGLWebAudio.SetVolume(arg0, arg1);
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
			// The id is truncated toward zero, so 7.8 plays id 7.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			SrpEngine.WebGL.WebGLWebAudio.PlayBgmInId(arg0);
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
			// PlayBgm chooses the background music by the string in slot 1 rather than by a
			// numeric id.
			string arg0 = ToLua.CheckString(L, 1);
			SrpEngine.WebGL.WebGLWebAudio.PlayBgm(arg0);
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
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StopBgm");
			SrpEngine.WebGL.WebGLWebAudio.StopBgm();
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
			// Three arguments select the overload with one callback, and four select the overload
			// with two. Any other count raises the invalid-arguments error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				System.Action arg2 = ToLua.CheckDelegate<System.Action>(L, 3);
				SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem o = SrpEngine.WebGL.WebGLWebAudio.PlayAudioClipInId(arg0, arg1, arg2);
				// The item is pushed as the single return value, and Lua passes this same object
				// to StopAudioClip.
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				System.Action arg2 = ToLua.CheckDelegate<System.Action>(L, 3);
				// Slot 4 holds a second callback, also converted to System.Action. Both callbacks
				// are handed to PlayAudioClipInId in slot order.
				System.Action arg3 = ToLua.CheckDelegate<System.Action>(L, 4);
				SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem o = SrpEngine.WebGL.WebGLWebAudio.PlayAudioClipInId(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.WebGLWebAudio.PlayAudioClipInId");
			}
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
			// Slot 1 must hold an AudioSourceItem, such as the one PlayAudioClipInId returned.
			// CheckObject raises an error for any other type.
			SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem arg0 = (SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem)ToLua.CheckObject<SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem>(L, 1);
			SrpEngine.WebGL.WebGLWebAudio.StopAudioClip(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
