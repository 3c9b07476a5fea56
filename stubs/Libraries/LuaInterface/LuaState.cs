// Stand-in for ToLua's LuaInterface: LuaState over MoonSharp. Registered C# functions run in call frames whose
// handle is the IntPtr L; module/class tables as ToLua builds them; require served by LuaFileUtils.instance.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Loaders;

namespace LuaInterface
{
	public partial class LuaState
	{
		internal sealed class CallFrame
		{
			public LuaState state;
			public string name;
			public List<DynValue> stack = new List<DynValue>();
		}

		internal sealed class ClassInfo
		{
			public Type type, baseType;
			public Table table;
			public Dictionary<string, LuaCSFunction[]> vars = new Dictionary<string, LuaCSFunction[]>();
		}

		// Value types live in a box so SetBack can write a changed copy back into the same userdata.
		internal sealed class StructBox { public object value; }

		// Frames of all states, innermost last; L is the 1-based position of a frame.
		static readonly List<CallFrame> frames = new List<CallFrame>();

		internal readonly Script script;
		readonly DynValue pcall;
		readonly Stack<Table> modules = new Stack<Table>();
		ClassInfo current;
		int preDepth;
		readonly Dictionary<Type, ClassInfo> classes = new Dictionary<Type, ClassInfo>();
		readonly Dictionary<Table, ClassInfo> classByTable = new Dictionary<Table, ClassInfo>();
		readonly ConditionalWeakTable<object, DynValue> pushed = new ConditionalWeakTable<object, DynValue>();
		readonly List<ClassInfo> refs = new List<ClassInfo>();
		readonly Dictionary<string, LuaCSFunction> preloads = new Dictionary<string, LuaCSFunction>();
		readonly Dictionary<Type, string> preloadTypes = new Dictionary<Type, string>();
		readonly Descriptor descriptor;
		LuaHookFunc hook;
		int hookMask;

		public LuaState()
		{
			script = new Script(CoreModules.Preset_Complete);
			descriptor = new Descriptor(this);
			pcall = script.DoString("local pcall = pcall return function(...) return pcall(...) end");
		}

		// Calls Lua from C#. Inside a registered function the call is protected here, so a Lua error comes back
		// as an exception at this point instead of unwinding MoonSharp frames of the outer Lua code.
		internal DynValue[] CallLua(DynValue fn, DynValue[] args)
		{
			if (frames.Count == 0) return Values(script.Call(fn, args));
			DynValue[] a = new DynValue[args.Length + 1];
			a[0] = fn;
			args.CopyTo(a, 1);
			DynValue[] r = Values(script.Call(pcall, a));
			if (!r[0].CastToBool()) throw new ScriptRuntimeException(r.Length > 1 ? r[1].CastToString() ?? "error" : "error") { DoNotDecorateMessage = true };
			return r.Length > 1 ? r[1..] : new[] { DynValue.Nil };
		}

		static DynValue[] Values(DynValue r) { return r.Type == DataType.Tuple ? r.Tuple : new[] { r }; }

		// Installs the require loader: module names are read through LuaFileUtils.instance.
		public void Start()
		{
			script.Options.ScriptLoader = new FileLoader();
		}

		public void DoString(string chunk, string chunkName = "LuaState.DoString")
		{
			script.DoString(chunk, null, chunkName);
		}

		public LuaFunction GetFunction(string name, bool beLogMiss = true)
		{
			DynValue v = DynValue.NewTable(script.Globals);
			foreach (string part in name.Split('.'))
				v = v.Type == DataType.Table ? v.Table.Get(part) : DynValue.Nil;
			if (v.Type == DataType.Function) return new LuaFunction(this, v);
			if (beLogMiss) UnityEngine.Debug.LogError("Lua function " + name + " not exists");
			return null;
		}

		// Lua's memory lives in the managed heap here: COUNT reports it in KB, COLLECT runs the collector.
		public int LuaGC(LuaGCOptions what)
		{
			if (what == LuaGCOptions.LUA_GCCOLLECT) { GC.Collect(); return 0; }
			return (int)(GC.GetTotalMemory(false) / 1024);
		}

		// The hook sees the calls into registered C# functions (eventcode 0 on entry, 1 on return).
		public void LuaSetHook(LuaHookFunc func, int mask, int count)
		{
			// The count argument is dropped and only the call and return bits of the mask are
			// read, so no count or line hook ever fires, unlike lua_sethook.
			hook = func;
			hookMask = mask;
		}

		public static LuaState Get(IntPtr L) { return Frame(L).state; }

		// ---- registration, in the order the wraps call it ----

		public void BeginModule(string name)
		{
			if (name == null) { modules.Push(script.Globals); return; }
			Table parent = modules.Peek();
			DynValue t = parent.RawGet(name);
			if (t == null || t.Type != DataType.Table) { t = DynValue.NewTable(script); parent[name] = t; }
			modules.Push(t.Table);
		}

		public void EndModule() { modules.Pop(); }

		// Opens a module path from the globals for a preloaded wrap; EndPreModule closes it and returns the class table.
		public void BeginPreModule(string name)
		{
			preDepth = modules.Count;
			BeginModule(null);
			foreach (string part in name.Split('.')) BeginModule(part);
		}

		public void EndPreModule(IntPtr L, int reference)
		{
			while (modules.Count > preDepth) modules.Pop();
			Frame(L).stack.Add(DynValue.NewTable(refs[reference].table));
		}

		public int GetMetaReference(Type t)
		{
			ClassInfo ci = Find(t);
			if (!refs.Contains(ci)) refs.Add(ci);
			return refs.IndexOf(ci);
		}

		public void BeginClass(Type t, Type baseType, string name = null)
		{
			string n = name ?? t.Name;
			int tick = n.IndexOf('`');
			Begin(tick > 0 ? n.Substring(0, tick) : n, t, baseType);
		}

		public void EndClass() { current = null; }
		public void BeginEnum(Type t) { Begin(t.Name, t, null); }
		public void EndEnum() { current = null; }
		public void BeginStaticLibs(string name) { Begin(name, null, null); }
		public void EndStaticLibs() { current = null; }

		void Begin(string name, Type t, Type baseType)
		{
			BeginModule(name);
			Table table = modules.Pop();
			if (!classByTable.TryGetValue(table, out current))
			{
				current = new ClassInfo { table = table };
				classByTable[table] = current;
				Table meta = new Table(script);
				meta["__index"] = DynValue.NewCallback((c, a) => Of(a) == null ? DynValue.Nil : Index(Of(a), a[0], a[1]));
				meta["__newindex"] = DynValue.NewCallback((c, a) => { SetIndex(Of(a), a[0], a[1], a[2], true); return DynValue.Nil; });
				meta["__call"] = DynValue.NewCallback((c, a) =>
				{
					DynValue ctor = Index(Of(a), a[0], DynValue.NewString("New"));
					if (ctor.Type == DataType.Nil) throw new ScriptRuntimeException("attempt to call a class table that has no New");
					return script.Call(ctor, a.GetArray(1));
				});
				table.MetaTable = meta;
			}
			current.type = t ?? current.type;
			current.baseType = baseType ?? current.baseType;
			if (t != null) classes[t] = current;
		}

		ClassInfo Of(CallbackArguments a) { return a[0].Type == DataType.Table && classByTable.TryGetValue(a[0].Table, out ClassInfo ci) ? ci : null; }

		public void RegFunction(string name, LuaCSFunction func)
		{
			Table t = current != null ? current.table : modules.Peek();
			t[name] = Callback(name, func);
		}

		public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
		{
			current.vars[name] = new[] { get, set };
		}

		/// <summary>
		/// Both are empty here: the openers are not put into package.preload as in ToLua, so
		/// require cannot find them; AddPreLoad instead hangs them on an __index of the module
		/// table.
		/// </summary>
		public void BeginPreLoad() { }
		public void EndPreLoad() { }

		// The opener runs on first use: reading the name from its module, or pushing/indexing an object of the type.
		public void AddPreLoad(string name, LuaCSFunction func, Type type)
		{
			preloads[name] = func;
			preloadTypes[type] = name;
			int dot = name.LastIndexOf('.');
			Table parent = script.Globals;
			if (dot > 0)
			{
				BeginPreModule(name.Substring(0, dot));
				parent = modules.Peek();
				while (modules.Count > preDepth) modules.Pop();
			}
			if (parent.MetaTable != null) return;
			string prefix = dot > 0 ? name.Substring(0, dot + 1) : "";
			parent.MetaTable = new Table(script);
			parent.MetaTable["__index"] = DynValue.NewCallback((c, a) =>
				a[1].Type == DataType.String && OpenPreLoad(prefix + a[1].String) ? a[0].Table.RawGet(a[1].String) ?? DynValue.Nil : DynValue.Nil);
		}

		bool OpenPreLoad(string name)
		{
			if (!preloads.TryGetValue(name, out LuaCSFunction func)) return false;
			preloads.Remove(name);
			Call(name, func, new DynValue[0]);
			return true;
		}

		// ---- the call frames ----

		DynValue Callback(string name, LuaCSFunction func)
		{
			return DynValue.NewCallback((c, a) => Call(name, func, a.GetArray()), name);
		}

		internal DynValue Call(string name, LuaCSFunction func, IList<DynValue> args)
		{
			CallFrame f = new CallFrame { state = this, name = name };
			f.stack.AddRange(args);
			frames.Add(f);
			IntPtr L = (IntPtr)frames.Count;
			RunHook(L, 0);
			try
			{
				int n = func(L);
				if (n <= 0) return DynValue.Void;
				if (n == 1) return f.stack[f.stack.Count - 1];
				return DynValue.NewTuple(f.stack.GetRange(f.stack.Count - n, n).ToArray());
			}
			catch (InterpreterException) { throw; }
			catch (Exception e) { throw new ScriptRuntimeException(e.Message); }
			finally
			{
				RunHook(L, 1);
				frames.RemoveAt(frames.Count - 1);
			}
		}

		void RunHook(IntPtr L, int ev)
		{
			if (hook == null || (hookMask & (1 << ev)) == 0) return;
			Lua_Debug ar = new Lua_Debug { eventcode = ev };
			hook(L, ref ar);
		}

		internal static CallFrame Frame(IntPtr L)
		{
			int i = (int)L - 1;
			if (i < 0 || i >= frames.Count) throw new InvalidOperationException("no Lua call frame for this handle");
			return frames[i];
		}

		// Index as Lua reads it: 1..top, negative from the top; missing slots read as nil.
		internal static DynValue Arg(IntPtr L, int idx)
		{
			List<DynValue> s = Frame(L).stack;
			int i = idx < 0 ? s.Count + idx : idx - 1;
			return i >= 0 && i < s.Count && s[i] != null ? s[i] : DynValue.Nil;
		}

		internal static ScriptRuntimeException BadArg(IntPtr L, int idx, string expected)
		{
			DynValue v = Arg(L, idx);
			string got = v.Type == DataType.UserData ? Unwrap(v)?.GetType().FullName ?? "nil" : v.Type.ToLuaTypeString();
			return new ScriptRuntimeException(string.Format("bad argument #{0} to '{1}' ({2} expected, got {3})", idx, Frame(L).name, expected, got));
		}

		// ---- members of classes and objects ----

		ClassInfo Find(Type t)
		{
			for (; t != null; t = t.BaseType)
			{
				if (preloadTypes.TryGetValue(t, out string name)) OpenPreLoad(name);
				if (classes.TryGetValue(t, out ClassInfo ci)) return ci;
			}
			return null;
		}

		ClassInfo Base(ClassInfo ci) { return ci.baseType == null ? null : Find(ci.baseType); }

		// Walks the class and its bases: RegVar getters are called, functions are returned.
		DynValue Index(ClassInfo ci, DynValue self, DynValue key)
		{
			if (key.Type != DataType.String) return DynValue.Nil;
			string k = key.String;
			for (ClassInfo c = ci; c != null; c = Base(c))
			{
				if (c.vars.TryGetValue(k, out LuaCSFunction[] gs) && gs[0] != null) return Call(k, gs[0], new[] { self }).ToScalar();
				DynValue f = c.table.RawGet(k);
				if (f != null && f.Type != DataType.Nil) return f;
			}
			return DynValue.Nil;
		}

		void SetIndex(ClassInfo ci, DynValue self, DynValue key, DynValue value, bool isTable)
		{
			string k = key.Type == DataType.String ? key.String : null;
			for (ClassInfo c = ci; c != null && k != null; c = Base(c))
			{
				if (!c.vars.TryGetValue(k, out LuaCSFunction[] gs)) continue;
				if (gs[1] == null) throw new ScriptRuntimeException("field or property '" + k + "' is read-only");
				Call(k, gs[1], new[] { self, value });
				return;
			}
			if (isTable) self.Table.Set(key, value);
			else throw new ScriptRuntimeException("field or property '" + k + "' does not exist");
		}

		// ---- values between C# and Lua ----

		internal DynValue ToDyn(object o)
		{
			switch (o)
			{
				case null: return DynValue.Nil;
				case DynValue d: return d;
				case bool b: return DynValue.NewBoolean(b);
				case string s: return DynValue.NewString(s);
				case char ch: return DynValue.NewNumber(ch);
				case LuaFunction f: return f.fn;
				case LuaTable t: return DynValue.NewTable(t.table);
				case LuaByteBuffer bb: return DynValue.NewString(Encoding.Latin1.GetString(bb.buffer, 0, bb.length));
				// Unity value types reach Lua as plain tables of numbers with no metatable, so the
				// methods and operators of ToLua's Lua-side Vector3, Quaternion, Color and the
				// like are absent on them.
				case UnityEngine.Vector2 v: return Fields("x", v.x, "y", v.y);
				case UnityEngine.Vector3 v: return Fields("x", v.x, "y", v.y, "z", v.z);
				case UnityEngine.Vector4 v: return Fields("x", v.x, "y", v.y, "z", v.z, "w", v.w);
				case UnityEngine.Quaternion q: return Fields("x", q.x, "y", q.y, "z", q.z, "w", q.w);
				case UnityEngine.Color c: return Fields("r", c.r, "g", c.g, "b", c.b, "a", c.a);
				case UnityEngine.Rect r: return Fields("x", r.x, "y", r.y, "width", r.width, "height", r.height);
				case UnityEngine.RaycastHit h: return Hit(h);
				case UnityEngine.Object uo when uo == null: return DynValue.Nil;
			}
			if (o is IConvertible && o.GetType().IsPrimitive || o is decimal) return DynValue.NewNumber(Convert.ToDouble(o));
			if (o.GetType().IsValueType) return UserData.Create(new StructBox { value = o }, descriptor);
			return pushed.GetValue(o, x => UserData.Create(x, descriptor));
		}

		DynValue Fields(params object[] kv)
		{
			Table t = new Table(script);
			for (int i = 0; i < kv.Length; i += 2) t[kv[i]] = Convert.ToDouble(kv[i + 1]);
			return DynValue.NewTable(t);
		}

		// A RaycastHit goes to Lua as a table of what the hit gives: collider, distance, normal, point, transform.
		DynValue Hit(UnityEngine.RaycastHit h)
		{
			Table t = new Table(script);
			t["collider"] = ToDyn(h.collider);
			t["distance"] = (double)h.distance;
			t["normal"] = ToDyn(h.normal);
			t["point"] = ToDyn(h.point);
			t["transform"] = ToDyn(h.transform);
			return DynValue.NewTable(t);
		}

		static float F(Table t, string k) { return (float)(t.Get(k).CastToNumber() ?? 0); }

		internal static object Unwrap(DynValue v)
		{
			if (v.Type != DataType.UserData) return null;
			object o = v.UserData.Object;
			return o is StructBox b ? b.value : o;
		}

		internal static bool SetBack(DynValue v, object value)
		{
			if (v.Type != DataType.UserData || !(v.UserData.Object is StructBox b)) return false;
			b.value = value;
			return true;
		}

		// Lua value to C# type t; ok is false when the value cannot stand for t.
		internal object FromDyn(DynValue v, Type t, out bool ok)
		{
			ok = true;
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			switch (v.Type)
			{
				case DataType.Nil:
				case DataType.Void:
					ok = !t.IsValueType || u != t;
					return null;
				case DataType.UserData:
					object o = Unwrap(v);
					if (o == null || u.IsInstanceOfType(o)) return o;
					break;
				case DataType.Number:
					if (u.IsEnum) return Enum.ToObject(u, (long)v.Number % EnumValueInterval);
					if (u == typeof(object)) return v.Number;
					if (u == typeof(float) || u == typeof(double)) return Convert.ChangeType(v.Number, u);
					if (u == typeof(char)) return (char)(long)v.Number;
					if (u.IsPrimitive && u != typeof(bool)) return Convert.ChangeType(Math.Truncate(v.Number), u);
					break;
				case DataType.String:
					if (u == typeof(string) || u == typeof(object)) return v.String;
					if (u == typeof(byte[])) return Encoding.Latin1.GetBytes(v.String);
					break;
				case DataType.Boolean:
					if (u == typeof(bool) || u == typeof(object)) return v.Boolean;
					break;
				case DataType.Function:
				case DataType.ClrFunction:
					LuaFunction f = new LuaFunction(this, v);
					if (u == typeof(LuaFunction) || u == typeof(object)) return f;
					if (typeof(Delegate).IsAssignableFrom(u)) return DelegateTraitsBase.Create(u, f, null, false);
					break;
				case DataType.Table:
					Table tb = v.Table;
					if (u == typeof(LuaTable) || u == typeof(object)) return new LuaTable(tb);
					if (u == typeof(Type) && classByTable.TryGetValue(tb, out ClassInfo ci)) return ci.type;
					if (u == typeof(UnityEngine.Vector3)) return new UnityEngine.Vector3(F(tb, "x"), F(tb, "y"), F(tb, "z"));
					if (u == typeof(UnityEngine.Vector2)) return new UnityEngine.Vector2(F(tb, "x"), F(tb, "y"));
					if (u == typeof(UnityEngine.Vector4)) return new UnityEngine.Vector4(F(tb, "x"), F(tb, "y"), F(tb, "z"), F(tb, "w"));
					if (u == typeof(UnityEngine.Quaternion)) return new UnityEngine.Quaternion(F(tb, "x"), F(tb, "y"), F(tb, "z"), F(tb, "w"));
					if (u == typeof(UnityEngine.Color)) return new UnityEngine.Color(F(tb, "r"), F(tb, "g"), F(tb, "b"), F(tb, "a"));
					if (u == typeof(UnityEngine.Rect)) return new UnityEngine.Rect(F(tb, "x"), F(tb, "y"), F(tb, "width"), F(tb, "height"));
					if (u.IsArray)
					{
						Array arr = Array.CreateInstance(u.GetElementType(), tb.Length);
						for (int i = 0; i < arr.Length && ok; i++) arr.SetValue(FromDyn(tb.Get(i + 1), u.GetElementType(), out ok), i);
						if (ok) return arr;
					}
					break;
			}
			ok = false;
			return null;
		}

		// The bindings give each enum type its own block of numbers (EnumSettings): block + value.
		const long EnumValueInterval = 10000;

		sealed class Descriptor : IUserDataDescriptor
		{
			readonly LuaState s;
			public Descriptor(LuaState s) { this.s = s; }
			public string Name { get { return "LuaInterface.object"; } }
			public Type Type { get { return typeof(object); } }

			public DynValue Index(Script script, object obj, DynValue index, bool isDirectIndexing)
			{
				// Arrays as ToLua shows them: arr[i] from 0, arr.Length.
				if (obj is Array arr)
				{
					if (index.Type == DataType.Number) return s.ToDyn(arr.GetValue((int)index.Number));
					return index.String == "Length" ? DynValue.NewNumber(arr.Length) : DynValue.Nil;
				}
				DynValue self = Self(obj);
				ClassInfo ci = s.Find(Real(obj).GetType());
				return ci == null ? DynValue.Nil : s.Index(ci, self, index);
			}

			public bool SetIndex(Script script, object obj, DynValue index, DynValue value, bool isDirectIndexing)
			{
				ClassInfo ci = s.Find(Real(obj).GetType());
				if (ci == null) throw new ScriptRuntimeException("no Lua class registered for " + Real(obj).GetType().FullName);
				s.SetIndex(ci, Self(obj), index, value, false);
				return true;
			}

			public string AsString(object obj) { return Real(obj).ToString(); }

			public DynValue MetaIndex(Script script, object obj, string metaname)
			{
				if (Real(obj) is EventObject && (metaname == "__add" || metaname == "__sub"))
					return DynValue.NewCallback((c, a) => EventObject.Combine(s, a[0], a[1], metaname == "__add"));
				ClassInfo ci = s.Find(Real(obj).GetType());
				DynValue f = ci == null || !metaname.StartsWith("__") ? DynValue.Nil : s.Index(ci, Self(obj), DynValue.NewString(metaname));
				return f.Type == DataType.Nil ? null : f;
			}

			public bool IsTypeCompatible(Type type, object obj) { return type.IsInstanceOfType(Real(obj)); }

			static object Real(object obj) { return obj is StructBox b ? b.value : obj; }
			DynValue Self(object obj) { return obj is StructBox ? UserData.Create(obj, this) : s.ToDyn(obj); }
		}

		sealed class FileLoader : ScriptLoaderBase
		{
			public override bool ScriptFileExists(string name) { return true; }
			public override string ResolveModuleName(string modname, Table globalContext) { return modname.Replace('.', '/') + ".lua"; }

			public override object LoadFile(string file, Table globalContext)
			{
				int offset = 0, length = 0;
				byte[] bytes = LuaFileUtils.instance?.ReadFile(file, out offset, out length);
				if (bytes == null) throw new ScriptRuntimeException("cannot open " + file);
				// The bytes are decoded as UTF-8 source text, so only plain Lua source loads here;
				// real Lua loads the byte buffer unchanged, precompiled chunks included.
				return Encoding.UTF8.GetString(bytes, offset, length);
			}
		}
	}
}
