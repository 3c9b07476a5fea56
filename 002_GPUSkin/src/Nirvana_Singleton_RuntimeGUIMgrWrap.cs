/*
 * Exposes the read-only Instance of Nirvana.Singleton<RuntimeGUIMgr> to Lua under the name
 * Singleton_RuntimeGUIMgr, pushing it with PushObject. Because there is no setter, scripts can
 * read the instance but not replace it.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_Singleton_RuntimeGUIMgrWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.Singleton<RuntimeGUIMgr>), typeof(object), "Singleton_RuntimeGUIMgr");
		L.RegVar("Instance", get_Instance, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.Singleton<RuntimeGUIMgr>.Instance");
			LuaInterface.ToLua.PushObject(L, Nirvana.Singleton<RuntimeGUIMgr>.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.Singleton<RuntimeGUIMgr>.Instance");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
