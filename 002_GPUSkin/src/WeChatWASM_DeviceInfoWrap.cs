/*
 * Exposes the fields of WeChatWASM.DeviceInfo to Lua as read/write properties: five string members
 * and one integer memorySize. Register ties each Lua name to a getter and setter; ToLua calls
 * these with the DeviceInfo in stack slot 1 and, for setters, the new value in slot 2. Getters
 * push one value and return 1, setters return 0, and any exception is routed through
 * LuaDLL.toluaL_exception together with the object that was read.
 */
using System;
using LuaInterface;

public class WeChatWASM_DeviceInfoWrap {
	/// <summary>
	/// All six names are registered between BeginClass and EndClass so that they attach to
	/// DeviceInfo; a property left out here cannot be reached from Lua at all.
	/// </summary>
	public static void Register(LuaState L) {
		L.BeginClass(typeof(WeChatWASM.DeviceInfo), typeof(System.Object), null);
		L.RegVar("abi", new LuaCSFunction(get_abi), new LuaCSFunction(set_abi));
		L.RegVar("model", new LuaCSFunction(get_model), new LuaCSFunction(set_model));
		L.RegVar("system", new LuaCSFunction(get_system), new LuaCSFunction(set_system));
		L.RegVar("platform", new LuaCSFunction(get_platform), new LuaCSFunction(set_platform));
		L.RegVar("cpuType", new LuaCSFunction(get_cpuType), new LuaCSFunction(set_cpuType));
		L.RegVar("memorySize", new LuaCSFunction(get_memorySize), new LuaCSFunction(set_memorySize));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_abi(IntPtr L) {
		// Kept outside the try so the catch can report the object, or null when the read failed.
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.abi");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			System.String ret = obj.abi;
			// Strings go through lua_pushstring, so Lua receives an ordinary Lua string rather
			// than a wrapped C# object.
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.abi");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index abi on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_model(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.model");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			System.String ret = obj.model;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.model");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index model on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_system(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.system");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			// Same pattern as get_abi; only the member read and the labels differ.
			System.String ret = obj.system;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.system");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index system on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_platform(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.platform");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			System.String ret = obj.platform;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.platform");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index platform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cpuType(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.cpuType");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			System.String ret = obj.cpuType;
			LuaDLL.lua_pushstring(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.cpuType");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cpuType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_memorySize(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get WeChatWASM.DeviceInfo.memorySize");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			// memorySize is the only integer member, so this getter uses lua_pushinteger, and Lua
			// gets 4096 as an integer rather than 4096.0.
			System.Int32 ret = obj.memorySize;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get WeChatWASM.DeviceInfo.memorySize");
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index memorySize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_abi(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo abi");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			// The string is checked before the assignment, so a failing check raises a Lua error
			// and abi keeps its old value.
			string arg0 = ToLua.CheckString(L, 2);
			obj.abi = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo abi");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index abi on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_model(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo model");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.model = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo model");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index model on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_system(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo system");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			// Same check-then-assign order as set_abi, applied to system.
			string arg0 = ToLua.CheckString(L, 2);
			obj.system = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo system");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index system on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_platform(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo platform");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.platform = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo platform");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index platform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cpuType(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo cpuType");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			// Writes only cpuType; the other DeviceInfo members are left as they were.
			obj.cpuType = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo cpuType");
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cpuType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_memorySize(IntPtr L) {
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set WeChatWASM.DeviceInfo memorySize");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			WeChatWASM.DeviceInfo obj = (WeChatWASM.DeviceInfo)o;
			// The Lua number is read as a double and cast to Int32, which truncates toward zero:
			// 2048.9 becomes 2048 and -1.5 becomes -1.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.memorySize = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set WeChatWASM.DeviceInfo memorySize");
			return 0;
		}
		catch(Exception e) {
			// The nil-index message matches the getter's, so the text alone does not show whether
			// a read or a write of memorySize failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index memorySize on a nil value");
		}
	}
}
