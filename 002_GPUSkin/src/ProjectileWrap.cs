/*
 * Exposes Projectile.Play to Lua, converting a Vector3, a Transform, an integer and two callbacks
 * from the Lua stack before calling Play on the component at index 1.
 */
using System;
using LuaInterface;

public class ProjectileWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(Projectile), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Play", Play);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Play");
			ToLua.CheckArgsCount(L, 6);
			ToLuaProfile.AddProfileEndSample("l2c:Play");
			Projectile obj = (Projectile)ToLua.CheckObject<Projectile>(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 3);
			// Argument 4 is truncated to int, so 3.8 becomes 3. Arguments 5 and 6 must convert to
			// System.Action, and all six slots must be filled.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Action arg3 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
			System.Action arg4 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 6);
			obj.Play(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
