/*
 * Exposes nine static WebGLWXAudio methods to Lua as functions that take no receiver. Each wrapper
 * checks its Lua arguments, converts them to C# types and forwards them to the method of the same
 * name. PlayAudioClipInId returns a ClipItem that Lua keeps and can later pass back to
 * StopAudioClip.
 */
using System;
using LuaInterface;

public class WebGLWXAudioWrap {
	/// <summary>
	/// RegFunction is used rather than RegVar because these are static calls, so the arguments
	/// start at stack slot 1 with no object in front of them.
	/// </summary>
	public static void Register(LuaState L) {
		L.BeginClass(typeof(WebGLWXAudio), typeof(System.Object), null);
		L.RegFunction("Initialize", new LuaCSFunction(Initialize));
		L.RegFunction("OnGameStop", new LuaCSFunction(OnGameStop));
		L.RegFunction("SetVolume", new LuaCSFunction(SetVolume));
		L.RegFunction("Update", new LuaCSFunction(Update));
		L.RegFunction("PlayBgmInId", new LuaCSFunction(PlayBgmInId));
		L.RegFunction("PlayBgm", new LuaCSFunction(PlayBgm));
		L.RegFunction("StopBgm", new LuaCSFunction(StopBgm));
		L.RegFunction("PlayAudioClipInId", new LuaCSFunction(PlayAudioClipInId));
		L.RegFunction("StopAudioClip", new LuaCSFunction(StopAudioClip));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			// A call that passes any argument is rejected before WebGLWXAudio.Initialize runs.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			WebGLWXAudio.Initialize();
			return 0;
		}
		catch(Exception e) {
			// There is no object to report here, so only the exception is forwarded.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGameStop(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			WebGLWXAudio.OnGameStop();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVolume(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:SetVolume");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetVolume");
			// The Lua number is narrowed to float for the volume; slot 2 is read through
			// luaL_checkboolean.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLWXAudio.SetVolume(arg0, arg1);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			WebGLWXAudio.Update();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgmInId(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgmInId");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgmInId");
			// The cast truncates, so an id of 3.7 from Lua selects 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLWXAudio.PlayBgmInId(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBgm(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgm");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgm");
			// Background music can be chosen by string here or by numeric id through PlayBgmInId.
			string arg0 = ToLua.CheckString(L, 1);
			WebGLWXAudio.PlayBgm(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopBgm(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:StopBgm");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StopBgm");
			WebGLWXAudio.StopBgm();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayAudioClipInId(IntPtr L) {
		try {
			// The overload is chosen by the number of stack values: 3 calls the three-parameter
			// version, 4 adds a second Action, and any other count reaches luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				// CheckDelegate turns the Lua value in slot 3 into a C# Action, so a Lua function
				// can serve as the callback.
				Action arg2 = (Action)ToLua.CheckDelegate<Action>(L, 3);
				WebGLWXAudio.ClipItem obj = WebGLWXAudio.PlayAudioClipInId(arg0, arg1, arg2);
				// The returned ClipItem is pushed to Lua as an object and is the value
				// StopAudioClip expects later.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				Action arg2 = (Action)ToLua.CheckDelegate<Action>(L, 3);
				Action arg3 = (Action)ToLua.CheckDelegate<Action>(L, 4);
				WebGLWXAudio.ClipItem obj = WebGLWXAudio.PlayAudioClipInId(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: WebGLWXAudio.PlayAudioClipInId");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAudioClip(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:StopAudioClip");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopAudioClip");
			// Slot 1 must hold a WebGLWXAudio.ClipItem, such as one returned by PlayAudioClipInId.
			WebGLWXAudio.ClipItem arg0 = (WebGLWXAudio.ClipItem)ToLua.CheckObject<WebGLWXAudio.ClipItem>(L, 1);
			WebGLWXAudio.StopAudioClip(arg0);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
