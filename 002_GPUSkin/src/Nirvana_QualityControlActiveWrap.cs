/*
 * Lets Lua call ResetOverrideLevel on a QualityControlActive component. Any failure, including a
 * wrong receiver type, comes back to Lua as an error.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_QualityControlActiveWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.QualityControlActive), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("ResetOverrideLevel", ResetOverrideLevel);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ResetOverrideLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResetOverrideLevel");
			// Method-call syntax in Lua passes the component itself as argument 1. Because the
			// method has no other parameters, the expected count is 1.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ResetOverrideLevel");
			Nirvana.QualityControlActive obj = (Nirvana.QualityControlActive)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.QualityControlActive));
			LuaInterface.ToLua.IsNull(obj);
			obj.ResetOverrideLevel();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
