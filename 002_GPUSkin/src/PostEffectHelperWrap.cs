/*
 * Exposes the post-effect controls of a PostEffectHelper component to Lua as five instance
 * methods. Each wrapper reads the component from index 1, converts any remaining Lua values to
 * float or bool, and calls the matching C# method, returning no values. OpenBloom is the only
 * overloaded entry; it dispatches on argument count instead of using a fixed CheckArgsCount.
 */
using System;
using LuaInterface;

public class PostEffectHelperWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(PostEffectHelper), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("StartDistortion", StartDistortion);
		L.RegFunction("OpenDepthOfField", OpenDepthOfField);
		L.RegFunction("OpenBloom", OpenBloom);
		L.RegFunction("EnablePostEffect", EnablePostEffect);
		L.RegFunction("ApplySetting", ApplySetting);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartDistortion(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:StartDistortion");
			// Four values are required: the component plus three numbers, each cast from the Lua
			// number to float.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:StartDistortion");
			PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
			ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.StartDistortion(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenDepthOfField(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:OpenDepthOfField");
			ToLua.CheckArgsCount(L, 5);
			ToLuaProfile.AddProfileEndSample("l2c:OpenDepthOfField");
			PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
			ToLua.IsNull(obj);
			// luaL_checkboolean rejects non-boolean values, so Lua must pass true or false here
			// rather than nil or a number.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			obj.OpenDepthOfField(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenBloom(IntPtr L) {
		try {
			// The stack size selects the overload. obj:OpenBloom(true) leaves 2 values and calls
			// OpenBloom(true, false), while obj:OpenBloom(true, true) leaves 3 and passes both
			// flags.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
				ToLua.IsNull(obj);
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.OpenBloom(arg0, false);
				return 0;
			}
			else if (count == 3)
			{
				PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
				ToLua.IsNull(obj);
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.OpenBloom(arg0, arg1);
				return 0;
			}
			// Any other count, such as a call with no flag, raises a Lua error naming the method
			// instead of making a C# call.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: PostEffectHelper.OpenBloom");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnablePostEffect(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:EnablePostEffect");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:EnablePostEffect");
			PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
			ToLua.IsNull(obj);
			// The single boolean flag is passed straight through. Calling with a dot instead of a
			// colon shifts the flag to index 1, where it fails the component check.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnablePostEffect(arg0);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ApplySetting(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:ApplySetting");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ApplySetting");
			PostEffectHelper obj = (PostEffectHelper)ToLua.CheckObject<PostEffectHelper>(L, 1);
			ToLua.IsNull(obj);
			// ApplySetting takes only the component, so obj:ApplySetting() is the one accepted
			// form.
			obj.ApplySetting();
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
