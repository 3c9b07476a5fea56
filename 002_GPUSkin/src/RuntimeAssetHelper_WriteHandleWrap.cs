/*
 * Registers the nested type RuntimeAssetHelper.WriteHandle with Lua, with no base type, and
 * exposes its Stop method.
 */
using System;
using LuaInterface;

public class RuntimeAssetHelper_WriteHandleWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(RuntimeAssetHelper.WriteHandle), null);
		L.RegFunction("Stop", Stop);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:Stop");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Stop");
			RuntimeAssetHelper.WriteHandle obj = (RuntimeAssetHelper.WriteHandle)ToLua.CheckObject(L, 1, typeof(RuntimeAssetHelper.WriteHandle));
			ToLua.IsNull(obj);
			obj.Stop();
			// SetBack stores obj into slot 1 after Stop, so the value Lua holds reflects any state
			// that Stop changed.
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
