/* Generate By ToLua
 * Don't Edit This File!
 */
using LuaInterface;

/// <summary>
/// Exposes static audio methods of WebGLByteGameAudio to Lua; each callback reads its arguments
/// from the Lua stack, calls the matching static method and returns how many results it pushed
/// back.
/// </summary>
public class WebGLByteGameAudioWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the Lua class table for WebGLByteGameAudio with object as its base;
		// each RegFunction below attaches to that table, and EndClass must come last to close it.
		L.BeginClass(typeof(WebGLByteGameAudio), typeof(object));

		L.RegFunction("Initialize", Initialize);
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("SetVolume", SetVolume);
		L.RegFunction("Update", Update);
		L.RegFunction("PlayBgmInId", PlayBgmInId);
		L.RegFunction("PlayBgm", PlayBgm);
		L.RegFunction("StopBgm", StopBgm);
		L.RegFunction("PlayAudioClipInId", PlayAudioClipInId);
		L.RegFunction("StopAudioClip", StopAudioClip);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method as a LuaCSFunction on
	/// ahead-of-time targets; the int returned is the number of values left on the Lua stack for
	/// the caller.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Initialize(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Initialize");
			// A call from Lua that passes any argument fails here, before the audio method runs.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// The profile sample closes before the audio call, so it times only the argument
			// check.
			ToLuaProfile.AddProfileEndSample("l2c:Initialize");
			WebGLByteGameAudio.Initialize();
			return 0;
		}
		catch(System.Exception e)
		{
			// A C# exception is turned into a Lua error instead of escaping through the native
			// boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnGameStop(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			WebGLByteGameAudio.OnGameStop();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetVolume(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetVolume");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetVolume");
			// The Lua number is narrowed to float, and the second argument is read as a boolean.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			WebGLByteGameAudio.SetVolume(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			WebGLByteGameAudio.Update();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayBgmInId(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgmInId");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgmInId");
			// The cast truncates toward zero, so an id of 2.9 from Lua becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			WebGLByteGameAudio.PlayBgmInId(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayBgm(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBgm");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBgm");
			System.String arg0 = ToLua.CheckString(L, 1);
			WebGLByteGameAudio.PlayBgm(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopBgm(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopBgm");
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:StopBgm");
			WebGLByteGameAudio.StopBgm();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayAudioClipInId(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayAudioClipInId");
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:PlayAudioClipInId");
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			// The Lua value at index 3 is converted to an Action, which WebGLByteGameAudio
			// receives along with the id and the flag.
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 3);
			WebGLByteGameAudio.ClipItem o = WebGLByteGameAudio.PlayAudioClipInId(arg0, arg1, arg2);
			// The ClipItem goes back to Lua as an object handle, and the 1 tells Lua one result
			// was pushed; Lua can keep it to pass into StopAudioClip later.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopAudioClip(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopAudioClip");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopAudioClip");
			// CheckObject raises an error unless argument 1 is a ClipItem, such as the one
			// PlayAudioClipInId returned.
			WebGLByteGameAudio.ClipItem arg0 = (WebGLByteGameAudio.ClipItem)ToLua.CheckObject<WebGLByteGameAudio.ClipItem>(L, 1);

			WebGLByteGameAudio.StopAudioClip(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
