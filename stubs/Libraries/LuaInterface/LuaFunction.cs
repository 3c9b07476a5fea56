// Stand-in for ToLua's LuaInterface: LuaFunction, LuaTable, LuaDelegate, LuaByteBuffer and EventObject over MoonSharp values.
using System;
using System.Collections.Generic;
using System.Reflection;
using MoonSharp.Interpreter;

namespace LuaInterface
{
	public partial class LuaFunction
	{
		internal readonly LuaState state;
		internal readonly DynValue fn;

		internal LuaFunction(LuaState state, DynValue fn) { this.state = state; this.fn = fn; }

		public void Call(params object[] args) { Run(args); }

		// The first result, as R.
		public R Invoke<R>(params object[] args)
		{
			DynValue[] rets = Run(args);
			DynValue v = rets.Length > 0 ? rets[0] : DynValue.Nil;
			object o = state.FromDyn(v, typeof(R), out bool ok);
			if (!ok) throw new ScriptRuntimeException("bad return value #1 (" + typeof(R).FullName + " expected, got " + v.Type.ToLuaTypeString() + ")");
			return (R)o;
		}

		DynValue[] Run(object[] args)
		{
			List<DynValue> a = new List<DynValue>();
			foreach (object o in args ?? new object[1]) a.Add(state.ToDyn(o));
			return state.CallLua(fn, a.ToArray());
		}
	}

	public partial class LuaTable
	{
		internal readonly Table table;
		internal LuaTable(Table table) { this.table = table; }
	}

	// Base of the DelegateFactory's *_Event classes: the Lua function (and self) a C# delegate calls.
	public partial class LuaDelegate
	{
		public LuaFunction func;
		public LuaTable self;
		public MethodInfo method;

		public LuaDelegate(LuaFunction func) { this.func = func; }
		public LuaDelegate(LuaFunction func, LuaTable self) { this.func = func; this.self = self; }
	}

	// Bytes handed to Lua as a Lua string (one char per byte).
	public partial class LuaByteBuffer
	{
		internal readonly byte[] buffer;
		internal readonly int length;
		public LuaByteBuffer(byte[] buffer, int len) { this.buffer = buffer; length = len; }
	}

	public enum EventOp { None, Add, Sub }

	// What an event getter hands Lua: "obj.ev = obj.ev + f" (or "- f") gives the setter an EventObject
	// carrying the delegate made from f and the operation.
	public partial class EventObject
	{
		public EventOp op = EventOp.None;
		public Delegate func;
		readonly Type type;

		public EventObject(Type t) { type = t; }

		internal static DynValue Combine(LuaState s, DynValue a, DynValue b, bool add)
		{
			EventObject ev = LuaState.Unwrap(a) as EventObject ?? (EventObject)LuaState.Unwrap(b);
			DynValue f = LuaState.Unwrap(a) is EventObject ? b : a;
			object d = s.FromDyn(f, ev.type, out bool ok);
			if (!ok || d == null) throw new ScriptRuntimeException("event needs a function or " + ev.type.FullName);
			return s.ToDyn(new EventObject(ev.type) { op = add ? EventOp.Add : EventOp.Sub, func = (Delegate)d });
		}
	}
}
