// Stand-in for ToLua's LuaInterface: LuaDLL's C-API shape over the call frames of LuaState (no native Lua).
using System;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr luaState);
	public delegate void LuaHookFunc(IntPtr L, ref Lua_Debug ar);

	public enum LuaGCOptions { LUA_GCCOLLECT = 2, LUA_GCCOUNT = 3 }

	public partial struct Lua_Debug
	{
		public int eventcode;
		public string name;
		public string short_src;
		public int linedefined;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed partial class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}

	public static partial class LuaDLL
	{
		public static int lua_gettop(IntPtr L) { return LuaState.Frame(L).stack.Count; }

		public static double lua_tonumber(IntPtr L, int idx) { return LuaState.Arg(L, idx).CastToNumber() ?? 0; }
		public static bool lua_toboolean(IntPtr L, int idx) { return LuaState.Arg(L, idx).CastToBool(); }
		public static int lua_isuserdata(IntPtr L, int idx) { return LuaState.Arg(L, idx).Type == DataType.UserData ? 1 : 0; }

		public static double luaL_checknumber(IntPtr L, int idx)
		{
			double? d = LuaState.Arg(L, idx).CastToNumber();
			if (d == null) throw LuaState.BadArg(L, idx, "number");
			return d.Value;
		}

		public static bool luaL_checkboolean(IntPtr L, int idx)
		{
			DynValue v = LuaState.Arg(L, idx);
			if (v.Type != DataType.Boolean) throw LuaState.BadArg(L, idx, "boolean");
			return v.Boolean;
		}

		public static long tolua_toint64(IntPtr L, int idx) { return Convert.ToInt64(LuaState.Arg(L, idx).ToObject() ?? 0L); }
		public static ulong tolua_touint64(IntPtr L, int idx) { return Convert.ToUInt64(LuaState.Arg(L, idx).ToObject() ?? 0UL); }

		public static void lua_pushinteger(IntPtr L, long n) { LuaState.Frame(L).stack.Add(DynValue.NewNumber(n)); }
		public static void lua_pushnumber(IntPtr L, double n) { LuaState.Frame(L).stack.Add(DynValue.NewNumber(n)); }
		public static void lua_pushboolean(IntPtr L, bool b) { LuaState.Frame(L).stack.Add(DynValue.NewBoolean(b)); }
		public static void lua_pushstring(IntPtr L, string s) { LuaState.Frame(L).stack.Add(s == null ? DynValue.Nil : DynValue.NewString(s)); }

		// Raises a Lua error: the exception unwinds through the registered function into the calling Lua code.
		public static int luaL_throw(IntPtr L, string message) { throw new ScriptRuntimeException(message); }

		// A null (or destroyed) target with a message reports the message, as for "attempt to index x on a nil value".
		public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
		{
			if (msg != null && ToLua.IsNull(o)) throw new ScriptRuntimeException(msg);
			if (e is ScriptRuntimeException sre) throw sre;
			throw new ScriptRuntimeException(e.Message);
		}

		public static int lua_getinfo(IntPtr L, string what, ref Lua_Debug ar)
		{
			// Whatever 'what' asks for, this fills only the frame's name, "[C]" and -1 from the
			// current C# call frame; lua_getinfo reports the actual function's source, lines and
			// kind.
			ar.name = LuaState.Frame(L).name;
			ar.short_src = "[C]";
			ar.linedefined = -1;
			return 1;
		}
	}
}
