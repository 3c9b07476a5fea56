/*
 * Exposes the six double-valued members of WeChatWASM.ClientRect to Lua as properties that can be
 * read and written. Register binds each Lua property name to a getter and setter pair; when Lua
 * reads or writes that name, ToLua calls the matching static function with the Lua state. Every
 * accessor takes the ClientRect from stack slot 1, each setter takes the new value from slot 2,
 * and each getter leaves one number on the stack. Any exception inside an accessor is caught and
 * handed to LuaDLL.toluaL_exception, whose return value becomes the function's result.
 */
using System;
using LuaInterface;

public class WeChatWASM_ClientRectWrap {
	/// <summary>
	/// Opens the class with System.Object as its base and null as the third argument, then
	/// registers one getter/setter pair per name until EndClass closes it. The Lua names are plain
	/// strings, so renaming a C# member means changing both the string here and the member access
	/// inside the matching accessors.
	/// </summary>
	public static void Register(LuaState L) {
		L.BeginClass(typeof(WeChatWASM.ClientRect), typeof(System.Object), null);
		L.RegVar("bottom", new LuaCSFunction(get_bottom), new LuaCSFunction(set_bottom));
		L.RegVar("height", new LuaCSFunction(get_height), new LuaCSFunction(set_height));
		L.RegVar("left", new LuaCSFunction(get_left), new LuaCSFunction(set_left));
		L.RegVar("right", new LuaCSFunction(get_right), new LuaCSFunction(set_right));
		L.RegVar("top", new LuaCSFunction(get_top), new LuaCSFunction(set_top));
		L.RegVar("width", new LuaCSFunction(get_width), new LuaCSFunction(set_width));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as callable from native code, which ahead-of-time
	/// builds such as WebGL need for Lua callbacks; every accessor below carries it for the same
	/// reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bottom(IntPtr L) {
		// Declared before the try so that the catch can still pass the object, or null if it was
		// never read, to the exception helper.
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.bottom");
			// Slot 1 is the receiver: reading rect.bottom in Lua calls this getter with rect as
			// the first stack value.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double ret = obj.bottom;
			// The double is pushed unchanged, so 120.5 reaches Lua as 120.5; returning 1 tells Lua
			// that one result was left on the stack.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.bottom");
			return 1;
		}
		catch(Exception e) {
			// The same nil-index text is used by both the getter and the setter of bottom, so the
			// message alone does not show whether a read or a write failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bottom on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_height(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.height");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			// Same steps as the bottom getter; only the member read and the profile label change.
			System.Double ret = obj.height;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.height");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index height on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_left(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.left");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double ret = obj.left;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.left");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index left on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_right(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.right");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			// The value is read from the C# object on every call, so Lua sees the current right,
			// not a copy taken when the rect was first handed over.
			System.Double ret = obj.right;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.right");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_top(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.top");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double ret = obj.top;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.top");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index top on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_width(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.ClientRect.width");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double ret = obj.width;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.ClientRect.width");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bottom(IntPtr L) {
		object o = null;
		try {
			// Setter profile labels put a space before the member name where getters use a dot, so
			// filtering samples by one label form misses the other.
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect bottom");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			// Slot 2 is checked before anything is assigned, so a non-number argument raises a Lua
			// error and leaves bottom unchanged; an integer such as 10 arrives as 10.0.
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.bottom = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect bottom");
			// Returning 0 tells Lua that the assignment leaves no results on the stack.
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bottom on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_height(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect height");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.height = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect height");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index height on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_left(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect left");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.left = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect left");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index left on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_right(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect right");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.right = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect right");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_top(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect top");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			// Same check-then-assign order as set_bottom, applied to top.
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.top = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect top");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index top on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_width(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.ClientRect width");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.ClientRect obj = (WeChatWASM.ClientRect)o;
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			// Only width is assigned here; nothing in this wrapper recomputes right, height or the
			// other members to match.
			obj.width = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.ClientRect width");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}
}
