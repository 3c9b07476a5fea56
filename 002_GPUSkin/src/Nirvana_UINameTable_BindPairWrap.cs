/*
 * Lets Lua read and write the Widget field of UINameTable.BindPair, the value that GetBindPair
 * pushes. The class is registered with no base type and no custom Lua name. The setter's final
 * write-back step is what makes the change visible to the Lua-side value.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_UINameTable_BindPairWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.UINameTable.BindPair), null, null);
		L.RegVar("Widget", get_Widget, set_Widget);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Widget(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.UINameTable.BindPair.Widget");
			// The receiver is cast without a prior type check, so a nil or wrong object raises an
			// error that names Widget.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.GameObject ret = ((Nirvana.UINameTable.BindPair)o).Widget;
			LuaInterface.ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.UINameTable.BindPair.Widget");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Widget on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Widget(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.UINameTable.BindPair Widget");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			Nirvana.UINameTable.BindPair obj = (Nirvana.UINameTable.BindPair)o;
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.Widget = arg0;
			// Assigning Widget changed only the local obj produced by the cast. SetBack stores obj
			// into slot 1 so the BindPair held by Lua carries the new Widget.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.UINameTable.BindPair Widget");
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Widget on a nil value");
		}
	}
}
