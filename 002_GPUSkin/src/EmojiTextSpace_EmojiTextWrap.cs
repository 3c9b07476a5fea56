/*
 * Binds the EmojiText UI component to Lua as a class deriving from Unity's Text, adding two
 * methods and five properties. Methods take the component itself as Lua argument 1, as a colon
 * call passes it, followed by their own arguments. Property accessors find the object at slot 1
 * and, for setters, the new value at slot 2. Getters push one value and return 1, while setters
 * and methods return 0. Each accessor keeps the target in a local declared before the try so the
 * catch can pass it to toluaL_exception together with a nil-index message.
 */
using System;
using LuaInterface;

public class EmojiTextSpace_EmojiTextWrap
{
	public static void Register(LuaState L)
	{
		// Naming Text as the base lets Lua lookups fall through to Text's bindings for members not
		// registered here. Registering text below routes Lua reads and writes of that name through
		// EmojiText's own property.
		L.BeginClass(typeof(EmojiTextSpace.EmojiText), typeof(UnityEngine.UI.Text));
		L.RegFunction("Clear", new LuaCSFunction(Clear));
		L.RegFunction("AddClickListener", new LuaCSFunction(AddClickListener));
		// A null setter makes preferredWidth and preferredHeight read-only from Lua.
		L.RegVar("preferredWidth", new LuaCSFunction(get_preferredWidth), null);
		L.RegVar("preferredHeight", new LuaCSFunction(get_preferredHeight), null);
		L.RegVar("IconScale", new LuaCSFunction(get_IconScale), new LuaCSFunction(set_IconScale));
		L.RegVar("Padding", new LuaCSFunction(get_Padding), new LuaCSFunction(set_Padding));
		L.RegVar("text", new LuaCSFunction(get_text), new LuaCSFunction(set_text));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			// The count of 1 is self alone, so Lua must call label:Clear() with the colon;
			// label.Clear() passes zero arguments and fails this check.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			EmojiTextSpace.EmojiText obj = (EmojiTextSpace.EmojiText)ToLua.CheckObject<EmojiTextSpace.EmojiText>(L, 1);
			ToLua.IsNull(obj);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddClickListener(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AddClickListener");
			// The three slots are self, a callback that receives two floats, and an integer. That
			// integer is truncated like any Lua number, so 2.9 arrives as 2.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:AddClickListener");
			EmojiTextSpace.EmojiText obj = (EmojiTextSpace.EmojiText)ToLua.CheckObject<EmojiTextSpace.EmojiText>(L, 1);
			ToLua.IsNull(obj);
			System.Action<System.Single, System.Single> arg0 = (System.Action<System.Single, System.Single>)ToLua.CheckDelegate<System.Action<System.Single, System.Single>>(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.AddClickListener(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_preferredWidth(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read to toluaL_exception,
		// which uses it along with the message to build the Lua error.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EmojiTextSpace.EmojiText.preferredWidth");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			// ToObject does no type check. The cast throws InvalidCastException for an object that
			// is not an EmojiText, and the member access throws NullReferenceException for null;
			// both land in the catch.
			float ret = ((EmojiTextSpace.EmojiText)o).preferredWidth;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EmojiTextSpace.EmojiText.preferredWidth");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index preferredWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_preferredHeight(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EmojiTextSpace.EmojiText.preferredHeight");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			float ret = ((EmojiTextSpace.EmojiText)o).preferredHeight;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EmojiTextSpace.EmojiText.preferredHeight");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index preferredHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IconScale(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EmojiTextSpace.EmojiText.IconScale");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			float ret = ((EmojiTextSpace.EmojiText)o).IconScale;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EmojiTextSpace.EmojiText.IconScale");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IconScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Padding(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EmojiTextSpace.EmojiText.Padding");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			UnityEngine.Vector2 ret = ((EmojiTextSpace.EmojiText)o).Padding;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EmojiTextSpace.EmojiText.Padding");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Padding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_text(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get EmojiTextSpace.EmojiText.text");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			System.String ret = ((EmojiTextSpace.EmojiText)o).text;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get EmojiTextSpace.EmojiText.text");
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IconScale(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EmojiTextSpace.EmojiText IconScale");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			EmojiTextSpace.EmojiText obj = (EmojiTextSpace.EmojiText)o;
			// Lua numbers are doubles, so this narrowing to float can drop precision for values
			// with many significant digits.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.IconScale = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set EmojiTextSpace.EmojiText IconScale");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IconScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Padding(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EmojiTextSpace.EmojiText Padding");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			EmojiTextSpace.EmojiText obj = (EmojiTextSpace.EmojiText)o;
			// ToVector2 reads the value at slot 2 as a Unity Vector2 built on the Lua side.
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.Padding = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set EmojiTextSpace.EmojiText Padding");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Padding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_text(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set EmojiTextSpace.EmojiText text");
			o = ToLua.ToObject(L, 1);;
			ToLua.IsNull(o);
			EmojiTextSpace.EmojiText obj = (EmojiTextSpace.EmojiText)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.text = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set EmojiTextSpace.EmojiText text");
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}
}
