/*
 * Exposes three AttachObject methods to Lua through ToLua. Register opens the class under
 * MonoBehaviour, adds each callback by name and then closes it. Each callback reads the receiver
 * from stack slot 1 and its argument from slot 2, calls the method, and returns 0 because it
 * pushes nothing back. An exception is turned into a Lua error by toluaL_exception.
 */
using System;
using LuaInterface;

public class AttachObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AttachObject), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetAttached", SetAttached);
		L.RegFunction("CleanAttached", CleanAttached);
		L.RegFunction("SetTransform", SetTransform);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAttached(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetAttached");
			// CheckArgsCount counts the receiver as well, so a colon call such as
			// obj:SetAttached(t) gives exactly 2.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetAttached");
			AttachObject obj = (AttachObject)ToLua.CheckObject(L, 1, typeof(AttachObject));
			ToLua.IsNull(obj);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.SetAttached(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CleanAttached(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CleanAttached");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:CleanAttached");
			AttachObject obj = (AttachObject)ToLua.CheckObject(L, 1, typeof(AttachObject));
			ToLua.IsNull(obj);
			obj.CleanAttached();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTransform(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetTransform");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetTransform");
			AttachObject obj = (AttachObject)ToLua.CheckObject(L, 1, typeof(AttachObject));
			ToLua.IsNull(obj);
			// luaL_checknumber yields a double and the int cast truncates toward zero, so 2.7
			// becomes 2 and -2.7 becomes -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetTransform(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
