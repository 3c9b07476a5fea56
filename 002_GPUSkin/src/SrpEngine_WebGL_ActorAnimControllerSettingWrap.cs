/*
 * Lets Lua call two instance methods of ActorAnimControllerSetting, which is registered with
 * ScriptableObject as its base. One sets the setting's load priority and the other returns the
 * length of an animation clip. Both expect the setting object as self in slot 1, followed by one
 * argument.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_ActorAnimControllerSettingWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.ActorAnimControllerSetting), typeof(UnityEngine.ScriptableObject));
		L.RegFunction("SetLoadPriority", SetLoadPriority);
		L.RegFunction("GetAnimationClipLength", GetAnimationClipLength);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLoadPriority(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLoadPriority");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetLoadPriority");
			SrpEngine.WebGL.ActorAnimControllerSetting obj = (SrpEngine.WebGL.ActorAnimControllerSetting)ToLua.CheckObject<SrpEngine.WebGL.ActorAnimControllerSetting>(L, 1);
			ToLua.IsNull(obj);
			// CheckObject with an explicit Type checks that slot 2 holds a LoadPriority value
			// before the cast. A value of any other type raises a Lua error.
			SrpEngine.WebGL.WebGLLoadUtility.LoadPriority arg0 = (SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)ToLua.CheckObject(L, 2, typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority));
			obj.SetLoadPriority(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAnimationClipLength(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetAnimationClipLength");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetAnimationClipLength");
			SrpEngine.WebGL.ActorAnimControllerSetting obj = (SrpEngine.WebGL.ActorAnimControllerSetting)ToLua.CheckObject<SrpEngine.WebGL.ActorAnimControllerSetting>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold an AnimationClip, or CheckObject raises a Lua error before the
			// length is queried.
			UnityEngine.AnimationClip arg0 = (UnityEngine.AnimationClip)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationClip));
			// The clip length comes back as a float and is pushed as a Lua number, the callback's
			// single return value.
			System.Single o = obj.GetAnimationClipLength(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
