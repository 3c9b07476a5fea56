// Stand-in for ToLua's LuaInterface: ToLua's reads, checks and pushes on the current call frame (see LuaState).
using System;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public static partial class ToLua
	{
		static LuaState S(IntPtr L) { return LuaState.Frame(L).state; }

		static object Check(IntPtr L, int pos, Type t, string expected = null)
		{
			object o = S(L).FromDyn(LuaState.Arg(L, pos), t, out bool ok);
			if (!ok) throw LuaState.BadArg(L, pos, expected ?? t.FullName);
			return o;
		}

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int n = LuaDLL.lua_gettop(L);
			if (n != count)
				throw new ScriptRuntimeException(string.Format("no overload for method '{0}' takes '{1}' arguments", LuaState.Frame(L).name, n));
		}

		public static T CheckObject<T>(IntPtr L, int pos) { return (T)Check(L, pos, typeof(T)); }
		public static object CheckObject(IntPtr L, int pos, Type type) { return Check(L, pos, type); }

		// The bindings name a type by a hash here; any object or nil passes and the caller's cast decides.
		public static object CheckObject(IntPtr L, int pos, int typeHash) { return Check(L, pos, typeof(object), "object"); }

		public static string CheckString(IntPtr L, int pos)
		{
			DynValue v = LuaState.Arg(L, pos);
			if (v.IsNil()) return null;
			if (v.Type != DataType.String && v.Type != DataType.Number) throw LuaState.BadArg(L, pos, "string");
			return v.CastToString();
		}

		public static LuaFunction CheckLuaFunction(IntPtr L, int pos) { return (LuaFunction)Check(L, pos, typeof(LuaFunction), "function"); }
		public static LuaTable CheckLuaTable(IntPtr L, int pos) { return (LuaTable)Check(L, pos, typeof(LuaTable), "table"); }
		public static T CheckDelegate<T>(IntPtr L, int pos) where T : Delegate { return (T)Check(L, pos, typeof(T)); }
		public static T? CheckNullable<T>(IntPtr L, int pos) where T : struct { return (T?)Check(L, pos, typeof(T?)); }
		public static T[] CheckStructArray<T>(IntPtr L, int pos) where T : struct { return (T[])Check(L, pos, typeof(T[])); }
		public static Type CheckMonoType(IntPtr L, int pos) { return (Type)Check(L, pos, typeof(Type)); }
		public static byte[] CheckByteBuffer(IntPtr L, int pos) { return (byte[])Check(L, pos, typeof(byte[])); }

		// A C# object that is gone: null, or a destroyed Unity object.
		public static bool IsNull(object obj) { return obj == null || obj is UnityEngine.Object uo && uo == null; }

		public static object ToObject(IntPtr L, int pos) { return LuaState.Unwrap(LuaState.Arg(L, pos)); }
		public static object ToVarObject(IntPtr L, int pos) { return S(L).FromDyn(LuaState.Arg(L, pos), typeof(object), out bool ok); }

		public static string ToString(IntPtr L, int pos)
		{
			DynValue v = LuaState.Arg(L, pos);
			return v.Type == DataType.String || v.Type == DataType.Number ? v.CastToString() : null;
		}

		static T To<T>(IntPtr L, int pos) where T : struct { return (T)(S(L).FromDyn(LuaState.Arg(L, pos), typeof(T?), out bool ok) ?? default(T)); }
		public static UnityEngine.Vector2 ToVector2(IntPtr L, int pos) { return To<UnityEngine.Vector2>(L, pos); }
		public static UnityEngine.Vector3 ToVector3(IntPtr L, int pos) { return To<UnityEngine.Vector3>(L, pos); }
		public static UnityEngine.Vector4 ToVector4(IntPtr L, int pos) { return To<UnityEngine.Vector4>(L, pos); }
		public static UnityEngine.Quaternion ToQuaternion(IntPtr L, int pos) { return To<UnityEngine.Quaternion>(L, pos); }
		public static UnityEngine.Color ToColor(IntPtr L, int pos) { return To<UnityEngine.Color>(L, pos); }

		// Values go to Lua as MoonSharp values: numbers, strings, booleans, functions and tables as such,
		// Vector2/3/4, Quaternion and Color as tables of their fields, other C# objects as userdata.
		public static void Push(IntPtr L, object obj) { LuaState.Frame(L).stack.Add(S(L).ToDyn(obj)); }
		public static void PushObject(IntPtr L, object obj) { Push(L, obj); }
		public static void PushSealed<T>(IntPtr L, T obj) { Push(L, obj); }
		public static void PushValue<T>(IntPtr L, T value) where T : struct { Push(L, value); }

		// Writes a changed struct back into the userdata at pos, so Lua sees the change.
		public static void SetBack<T>(IntPtr L, int pos, T value) where T : struct { LuaState.SetBack(LuaState.Arg(L, pos), value); }

		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int op_ToString(IntPtr L)
		{
			object o = ToObject(L, 1);
			LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
			return 1;
		}
	}
}
