/*
 * Registers the ScriptableObject OptimizeShaderKeywordAsset with Lua, exposing a static TryGetMask
 * lookup and an Instance property that is read-only because its setter slot is null.
 */
using System;
using LuaInterface;

public class OptimizeShaderKeywordAssetWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(OptimizeShaderKeywordAsset), typeof(UnityEngine.ScriptableObject));
		L.RegFunction("TryGetMask", TryGetMask);
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetMask(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:TryGetMask");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:TryGetMask");
			string arg0 = ToLua.CheckString(L, 1);
			int arg1;
			// The C# out parameter becomes a second Lua return value. In local ok, mask =
			// OptimizeShaderKeywordAsset.TryGetMask(name), the bool comes first and the integer
			// second, and mask is pushed even when ok is false.
			bool o = OptimizeShaderKeywordAsset.TryGetMask(arg0, out arg1);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushinteger(L, arg1);
			return 2;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get OptimizeShaderKeywordAsset.Instance");
			ToLua.Push(L, OptimizeShaderKeywordAsset.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get OptimizeShaderKeywordAsset.Instance");
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
