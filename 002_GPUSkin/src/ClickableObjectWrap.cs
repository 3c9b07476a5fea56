/*
 * Lets Lua attach a click handler to a ClickableObject component and toggle whether it responds.
 * Each call is forwarded straight to the component after its arguments are checked.
 */
using System;
using LuaInterface;
using UnityEngine;

public class ClickableObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ClickableObject), typeof(MonoBehaviour), null);
		L.RegFunction("SetClickListener", new LuaCSFunction(SetClickListener));
		L.RegFunction("SetClickable", new LuaCSFunction(SetClickable));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetClickListener(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetClickListener");
			// Exactly two stack values are required: the component in slot 1 and the handler,
			// which CheckDelegate wraps as an Action that the component can call later.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetClickListener");
			ClickableObject obj = (ClickableObject)ToLua.CheckObject(L, 1, 397419605);
			ToLua.IsNull(obj);
			Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
			obj.SetClickListener(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetClickable(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetClickable");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetClickable");
			ClickableObject obj = (ClickableObject)ToLua.CheckObject(L, 1, 397419605);
			ToLua.IsNull(obj);
			// Slot 2 is read as a Lua boolean and forwarded as the clickable flag.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetClickable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
