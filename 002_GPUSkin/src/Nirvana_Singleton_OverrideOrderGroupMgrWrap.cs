/*
 * Exposes the read-only Instance of Nirvana.Singleton<OverrideOrderGroupMgr> to Lua. A generic
 * type name with angle brackets cannot be a Lua identifier, so the class is registered as
 * Singleton_OverrideOrderGroupMgr. Passing null as the setter means scripts can read Instance but
 * not assign it.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_Singleton_OverrideOrderGroupMgrWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.Singleton<OverrideOrderGroupMgr>), typeof(object), "Singleton_OverrideOrderGroupMgr");
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.Singleton<OverrideOrderGroupMgr>.Instance");
			LuaInterface.ToLua.PushSealed(L, Nirvana.Singleton<OverrideOrderGroupMgr>.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.Singleton<OverrideOrderGroupMgr>.Instance");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
