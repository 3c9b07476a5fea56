/*
 * Gives Lua read and write access to the integer GrayScale property of a UIGrayscale component.
 * Both accessors take the object in slot 1 without a type check and cast it, so a wrong object
 * fails at the cast. The object variable is declared before the try, which lets the catch pass it
 * along with a message. As a result, a nil receiver reports "attempt to index GrayScale on a nil
 * value".
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_UIGrayscaleWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.UIGrayscale), typeof(UnityEngine.MonoBehaviour));
		L.RegVar("GrayScale", get_GrayScale, set_GrayScale);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_GrayScale(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get Nirvana.UIGrayscale.GrayScale");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			int ret = ((Nirvana.UIGrayscale)o).GrayScale;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get Nirvana.UIGrayscale.GrayScale");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index GrayScale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_GrayScale(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set Nirvana.UIGrayscale GrayScale");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			Nirvana.UIGrayscale obj = (Nirvana.UIGrayscale)o;
			// This double-to-int cast truncates, so 0.99 becomes 0 and 128.6 becomes 128.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.GrayScale = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set Nirvana.UIGrayscale GrayScale");
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index GrayScale on a nil value");
		}
	}
}
