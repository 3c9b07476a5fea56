/*
 * Gives Lua read-only access to the shared MaterialMgr instance held by
 * SrpEngine.Singleton<MaterialMgr>, through the field Instance.
 */
using System;
using LuaInterface;

public class SrpEngine_Singleton_MaterialMgrWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The explicit Lua name Singleton_MaterialMgr is used because the generic type name
		// contains angle brackets. Passing null as the setter makes Instance read-only.
		L.BeginClass(typeof(SrpEngine.Singleton<MaterialMgr>), typeof(object), "Singleton_MaterialMgr");
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get SrpEngine.Singleton<MaterialMgr>.Instance");
			ToLua.PushObject(L, SrpEngine.Singleton<MaterialMgr>.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get SrpEngine.Singleton<MaterialMgr>.Instance");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
