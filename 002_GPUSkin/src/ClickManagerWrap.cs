/*
 * Exposes ClickManager to Lua through tolua. Register declares the class with MonoBehaviour as its
 * base and binds two methods, a read-only Instance property and a constructor for
 * ClickGroundDelegate. Each binding reads its arguments from the Lua stack starting at index 1,
 * calls the C# member, pushes any result and returns how many values it pushed. Exceptions are
 * turned into Lua errors by toluaL_exception.
 */
using LuaInterface;
using System;
public class ClickManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ClickManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ListenClickGround", ListenClickGround);
		L.RegFunction("UnlistenClickGround", UnlistenClickGround);
		// Passing null as the setter makes Instance read-only from Lua.
		L.RegVar("Instance", get_Instance, null);
		L.RegFunction("ClickGroundDelegate", ClickManager_ClickGroundDelegate);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenClickGround(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenClickGround");
			// A Lua method call passes the object as argument 1 and the delegate as argument 2, so
			// exactly two are expected.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ListenClickGround");
			ClickManager obj = (ClickManager)ToLua.CheckObject(L, 1, typeof(ClickManager));
			ToLua.IsNull(obj);
			ClickManager.ClickGroundDelegate arg0 = (ClickManager.ClickGroundDelegate)ToLua.CheckDelegate<ClickManager.ClickGroundDelegate>(L, 2);
			var ret = obj.ListenClickGround(arg0);
			// Pushes the value from ListenClickGround as the single result, matching the return of
			// 1.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnlistenClickGround(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnlistenClickGround");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:UnlistenClickGround");
			ClickManager obj = (ClickManager)ToLua.CheckObject(L, 1, typeof(ClickManager));
			ToLua.IsNull(obj);
			ClickManager.ClickGroundDelegate arg0 = (ClickManager.ClickGroundDelegate)ToLua.CheckDelegate<ClickManager.ClickGroundDelegate>(L, 2);
			obj.UnlistenClickGround(arg0);
			// Nothing is pushed, so Lua receives no values from this call.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ClickManager.Instance");
			ToLua.PushSealed(L, ClickManager.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get ClickManager.Instance");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClickManager_ClickGroundDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ClickManager_ClickGroundDelegate");
			// The number of stack arguments decides whether a self table was passed.
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			// With one argument the delegate wraps the function alone. For example,
			// ClickGroundDelegate(f, t) gives a count of 2 and binds t as self.
			if (count == 1)
			{
				Delegate ret = DelegateTraits<ClickManager.ClickGroundDelegate>.Create(func);
				ToLua.Push(L, ret);
			}
			else
			{
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate ret = DelegateTraits<ClickManager.ClickGroundDelegate>.Create(func, self);
				ToLua.Push(L, ret);
			}

			ToLuaProfile.AddProfileEndSample("l2c:ClickManager_ClickGroundDelegate");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
