// Stand-in for ToLua's LuaInterface: TypeChecker, TypeTraits<T>, StackTraits<T> and DelegateTraits<T>.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public static partial class TypeChecker
	{
		// Whether the Lua value at pos can be passed where a t is expected (used to pick an overload).
		internal static bool CheckType(Type t, IntPtr L, int pos)
		{
			DynValue v = LuaState.Arg(L, pos);
			if (t.IsEnum) return v.Type == DataType.Number || t.IsInstanceOfType(LuaState.Unwrap(v));
			if (typeof(Delegate).IsAssignableFrom(t) && (v.Type == DataType.Function || v.Type == DataType.ClrFunction)) return true;
			if (t.IsPrimitive && t != typeof(bool) && v.Type != DataType.Number) return false;
			LuaState.Frame(L).state.FromDyn(v, t, out bool ok);
			return ok;
		}

		public static bool CheckTypes<T1>(IntPtr L, int pos) { return TypeTraits<T1>.Check(L, pos); }
		public static bool CheckTypes<T1, T2>(IntPtr L, int pos) { return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1); }
		public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos) { return CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2); }
		public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos) { return CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3); }
		public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int pos) { return CheckTypes<T1, T2, T3, T4>(L, pos) && TypeTraits<T5>.Check(L, pos + 4); }

		public static bool CheckDelegateType(Type type, IntPtr L, int pos) { return CheckType(type, L, pos); }
		public static bool CheckEnumType(Type type, IntPtr L, int pos) { return CheckType(type, L, pos); }
	}

	public static partial class TypeTraits<T>
	{
		public static Func<IntPtr, int, bool> Check = (L, pos) => TypeChecker.CheckType(typeof(T), L, pos);

		public static void Init(Func<IntPtr, int, bool> check) { Check = check; }
	}

	public static partial class StackTraits<T>
	{
		public static Action<IntPtr, T> Push = (L, v) => ToLua.Push(L, v);

		public static T Check(IntPtr L, int pos) { return ToLua.CheckObject<T>(L, pos); }

		public static T To(IntPtr L, int pos)
		{
			object o = LuaState.Frame(L).state.FromDyn(LuaState.Arg(L, pos), typeof(T), out bool ok);
			return ok && o != null ? (T)o : default(T);
		}
	}

	public static partial class DelegateTraits<T> where T : Delegate
	{
		public static void Init(Func<LuaFunction, LuaTable, bool, T> create)
		{
			DelegateTraitsBase.creators[typeof(T)] = (f, s, flag) => create(f, s, flag);
		}

		public static T Create(LuaFunction func) { return (T)DelegateTraitsBase.Create(typeof(T), func, null, false); }
		public static T Create(LuaFunction func, LuaTable self) { return (T)DelegateTraitsBase.Create(typeof(T), func, self, true); }
	}

	// Delegates made from a Lua function are kept per function, self and type, so handing the same function
	// again gives the same delegate (and "-=" removes what "+=" added).
	static partial class DelegateTraitsBase
	{
		internal static readonly Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>> creators = new Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>>();
		static readonly ConditionalWeakTable<object, Dictionary<(Type, Table), Delegate>> made = new ConditionalWeakTable<object, Dictionary<(Type, Table), Delegate>>();

		internal static Delegate Create(Type t, LuaFunction func, LuaTable self, bool flag)
		{
			if (!creators.TryGetValue(t, out var create)) throw new ScriptRuntimeException("Delegate " + t.FullName + " not register");
			if (func == null) return create(null, self, flag);
			Dictionary<(Type, Table), Delegate> byType = made.GetOrCreateValue(func.fn.Function ?? (object)func.fn.Callback);
			var key = (t, self?.table);
			if (!byType.TryGetValue(key, out Delegate d)) byType[key] = d = create(func, self, flag);
			return d;
		}
	}
}
