/*
 * Registers NodePrefabElement with Lua as a System.Object subclass with one read-write field,
 * prefab. The getter pushes the element's GameObject, and the setter type-checks argument 2 as a
 * GameObject before assigning it.
 */
using System;
using LuaInterface;

public class NodePrefabElementWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(NodePrefabElement), typeof(System.Object));
		L.RegVar("prefab", get_prefab, set_prefab);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefab(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get NodePrefabElement.prefab");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			NodePrefabElement obj = (NodePrefabElement)o;
			UnityEngine.GameObject ret = obj.prefab;
			ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get NodePrefabElement.prefab");
			return 1;
		}
		catch (Exception e) {
			// o is declared outside the try so the error report can include the target read from
			// index 1, or null if reading it failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefab on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefab(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set NodePrefabElement prefab");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			NodePrefabElement obj = (NodePrefabElement)o;
			// CheckObject raises a Lua error if argument 2 is not a GameObject, and it runs before
			// the assignment, so a wrong type leaves the field unchanged.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.prefab = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set NodePrefabElement prefab");
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefab on a nil value");
		}
	}
}
