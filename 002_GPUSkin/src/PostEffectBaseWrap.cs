/*
 * Registers the MonoBehaviour PostEffectBase with Lua and exposes its _Material as a read-only
 * field, since no setter is registered.
 */
using System;
using LuaInterface;

public class PostEffectBaseWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(PostEffectBase), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("_Material", get__Material, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__Material(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get PostEffectBase._Material");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			PostEffectBase obj = (PostEffectBase)o;
			UnityEngine.Material ret = obj._Material;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get PostEffectBase._Material");
			return 1;
		}
		catch (Exception e) {
			// o is declared outside the try so the error report can include whatever target was
			// read from index 1, or null if reading it failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Material on a nil value");
		}
	}
}
