/*
 * Gives Lua the RichTextGroup2 API. SetPool is static and is called on the class, while Clear,
 * AddText and AddObject are instance methods whose first argument is the component itself. Each
 * callback checks the argument count and types before forwarding to the component. None of them
 * pushes a result, so each returns 0, and any failure inside the component surfaces as a Lua error
 * through the shared catch.
 */
using System;
using Object = UnityEngine.Object;


public class Nirvana_RichTextGroup2Wrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Nirvana.RichTextGroup2), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("SetPool", SetPool);
		L.RegFunction("Clear", Clear);
		L.RegFunction("AddText", AddText);
		L.RegFunction("AddObject", AddObject);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPool(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetPool");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetPool");
			// There is no receiver here. Slot 1 holds the Transform and slot 2 the callback that
			// will receive a GameObject.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			System.Action<UnityEngine.GameObject> arg1 = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
			Nirvana.RichTextGroup2.SetPool(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			// Clear takes only its receiver, so the count is 1, and the receiver is type-checked
			// as RichTextGroup2 before use.
			Nirvana.RichTextGroup2 obj = (Nirvana.RichTextGroup2)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.RichTextGroup2));
			LuaInterface.ToLua.IsNull(obj);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddText(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddText");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddText");
			Nirvana.RichTextGroup2 obj = (Nirvana.RichTextGroup2)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.RichTextGroup2));
			LuaInterface.ToLua.IsNull(obj);
			// The text comes from slot 2 because slot 1 is taken by the component.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.AddText(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AddObject(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddObject");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddObject");
			Nirvana.RichTextGroup2 obj = (Nirvana.RichTextGroup2)LuaInterface.ToLua.CheckObject(L, 1, typeof(Nirvana.RichTextGroup2));
			LuaInterface.ToLua.IsNull(obj);
			// The argument in slot 2 must be a UnityEngine.GameObject, or the check raises an
			// error before AddObject runs.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.AddObject(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
