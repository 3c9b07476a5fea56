/*
 * Exposes ShowFPS to Lua through two members: a static SetSwich that takes a string, and a
 * read-write text property that holds a UI Text. RegVar registers get_text and set_text together,
 * so property reads and writes from Lua go through them.
 */
using System;
using LuaInterface;

public class ShowFPSWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ShowFPS), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetSwich", new LuaCSFunction(SetSwich));
		L.RegVar("text", new LuaCSFunction(get_text), new LuaCSFunction(set_text));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSwich(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetSwich");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetSwich");
			string arg0 = ToLua.CheckString(L, 1);
			global::ShowFPS.SetSwich(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ShowFPS.text");
			// Slot 1 is the ShowFPS object being indexed; for a property getter, Lua supplies only
			// that.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.UI.Text ret = ((ShowFPS)o).text;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ShowFPS.text");
			return 1;
		}
		catch (Exception e)
		{
			// Passing o and this message lets tolua report indexing a nil or destroyed object with
			// this text instead of a bare exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_text(IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ShowFPS text");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			ShowFPS obj = (ShowFPS)o;
			// Slot 2 carries the assigned value, so obj.text = t in Lua sets the field to t.
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			obj.text = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ShowFPS text");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}
}
