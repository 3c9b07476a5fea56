/// <summary>
/// Exposes the CameraFollow2 camera component to Lua scripts through the ToLua binding layer.
/// Register builds the class table with seven callable functions and ten readable and writable
/// properties. Each static callback reads its arguments from the Lua stack behind the IntPtr,
/// checks their count and types, calls the matching CameraFollow2 member, pushes any result, and
/// returns how many values it pushed. Every callback catches .NET exceptions and hands them to
/// toluaL_exception, so failures reach Lua as errors. Register must run its RegFunction and RegVar
/// calls between BeginClass and EndClass.
/// </summary>
public class CameraFollow2Wrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the Lua table for CameraFollow2 and names MonoBehaviour as its base
		// type; every registration below must come before EndClass closes the table.
		L.BeginClass(typeof(CameraFollow2), typeof(UnityEngine.MonoBehaviour));
		// Each RegFunction binds a Lua-visible name to one static callback below; changing the
		// string changes what Lua code must call, not the C# method it reaches.
		L.RegFunction("DOFieldOfView", DOFieldOfView);
		L.RegFunction("Swipe", Swipe);
		L.RegFunction("Pinch", Pinch);
		L.RegFunction("SyncImmediate", SyncImmediate);
		L.RegFunction("SyncRotation", SyncRotation);
		L.RegFunction("MoveToTarget", MoveToTarget);
		L.RegFunction("Bind", Bind);
		// Each RegVar pairs a getter and a setter under one name, so a Lua read of
		// obj.TargetOffset runs get_TargetOffset and an assignment to it runs set_TargetOffset.
		L.RegVar("TargetOffset", get_TargetOffset, set_TargetOffset);
		L.RegVar("AllowRotation", get_AllowRotation, set_AllowRotation);
		L.RegVar("AllowXRotation", get_AllowXRotation, set_AllowXRotation);
		L.RegVar("AllowYRotation", get_AllowYRotation, set_AllowYRotation);
		L.RegVar("OriginAngle", get_OriginAngle, set_OriginAngle);
		L.RegVar("Distance", get_Distance, set_Distance);
		L.RegVar("MaxDistance", get_MaxDistance, set_MaxDistance);
		L.RegVar("ZoomSmoothing", get_ZoomSmoothing, set_ZoomSmoothing);
		L.RegVar("Target", get_Target, set_Target);
		L.RegVar("FieldOfView", get_FieldOfView, set_FieldOfView);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a native callback so it can be handed to the Lua
	/// runtime as a function pointer on ahead-of-time builds; every callback in this class carries
	/// it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DOFieldOfView(System.IntPtr L)
	{
		// All work sits inside try so that any .NET exception, including a failed argument check,
		// is turned into a Lua error by toluaL_exception rather than escaping into the native
		// caller.
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOFieldOfView");
			// Called with colon syntax, obj:DOFieldOfView(a, b) places the receiver in slot 1, so
			// the expected count is 3: receiver plus two numbers; any other count is rejected
			// before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// The profiling sample closes here, so it spans the count check only and not the tween
			// call below.
			ToLuaProfile.AddProfileEndSample("l2c:DOFieldOfView");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float f;
			// luaL_checknumber returns a double that the cast narrows to float; a numeric string
			// such as "2" is accepted as 2, while nil or a table raises an error.
			f = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float f2;
			f2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// The returned Tweener is pushed as an object handle so Lua can keep and control the
			// tween; return 1 tells Lua that one result sits on the stack.
			DG.Tweening.Tweener o = obj.DOFieldOfView(f, f2);
			LuaInterface.ToLua.PushObject(L, o);

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Swipe(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Swipe");
			// Count 3 is the receiver plus the two numbers, which are read in order from slots 2
			// and 3 and passed to Swipe in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:Swipe");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float a1;
			a1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float a2;
			a2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.Swipe(a1, a2);
			// Returning 0 makes the Lua call yield no values, matching the void method.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Pinch(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Pinch");
			// Pinch takes one number, so with the receiver the count is 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Pinch");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float arg0;
			arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Pinch(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SyncImmediate(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SyncImmediate");
			// Only the receiver is expected, so the count is 1; a dot call with no object,
			// CameraFollow2.SyncImmediate(), arrives with 0 arguments and is rejected here.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SyncImmediate");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.SyncImmediate();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SyncRotation(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SyncRotation");
			// Like SyncImmediate, this takes only the receiver and pushes nothing back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SyncRotation");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.SyncRotation();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MoveToTarget(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:MoveToTarget");
			// Only the receiver is passed; MoveToTarget receives no target argument from Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:MoveToTarget");
			CameraFollow2 obj = (CameraFollow2)LuaInterface.ToLua.CheckObject<CameraFollow2>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.MoveToTarget();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Bind(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Bind");
			// Bind is static, so slot 1 holds the GameObject rather than a receiver and the count
			// of 1 covers only that; Lua calls it as CameraFollow2.Bind(go), since a colon call
			// would add an extra argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Bind");
			// CheckObject with typeof(GameObject) rejects a value of another type before Bind
			// runs; the component it returns is pushed as the single result.
			CameraFollow2 o = CameraFollow2.Bind((UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject)));
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TargetOffset(System.IntPtr L)
	{
		// o is declared outside try and starts as null so the catch can pass the receiver as far
		// as it was read, together with a message naming the field being accessed.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.TargetOffset");
			// Getters read the receiver with ToObject and a plain cast instead of CheckObject, so
			// a receiver of another type surfaces as an InvalidCastException in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			// Vector3 is a struct, so ret is a copy; changing the pushed value in Lua leaves
			// TargetOffset unchanged until it is assigned back through set_TargetOffset.
			UnityEngine.Vector3 ret = ((CameraFollow2)o).TargetOffset;
			LuaInterface.ToLua.Push(L, ret);
			// Unlike the method callbacks, getters close the profiling sample after the push, so
			// the sample covers the read and the conversion.
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.TargetOffset");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AllowRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.AllowRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow2)o).AllowRotation;
			// The value is pushed as a Lua boolean, so Lua sees true or false rather than a
			// number.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.AllowRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AllowXRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.AllowXRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow2)o).AllowXRotation;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.AllowXRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowXRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AllowYRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.AllowYRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow2)o).AllowYRotation;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.AllowYRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowYRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_OriginAngle(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.OriginAngle");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			// OriginAngle is a Vector2 struct, so the same copy rule as TargetOffset applies:
			// edits in Lua need the setter to take effect.
			UnityEngine.Vector2 ret = ((CameraFollow2)o).OriginAngle;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.OriginAngle");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OriginAngle on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Distance(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.Distance");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow2)o).Distance;
			// lua_pushnumber widens the float to Lua's number type, so a Distance of 0.1f reads in
			// Lua as about 0.100000001 rather than 0.1.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.Distance");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Distance on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MaxDistance(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.MaxDistance");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow2)o).MaxDistance;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.MaxDistance");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MaxDistance on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ZoomSmoothing(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.ZoomSmoothing");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow2)o).ZoomSmoothing;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.ZoomSmoothing");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ZoomSmoothing on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Target(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.Target");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			// Transform is a reference type, so Lua receives a handle to the same Transform object
			// the component holds, and changes made through it act on that object.
			UnityEngine.Transform ret = ((CameraFollow2)o).Target;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.Target");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_FieldOfView(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow2.FieldOfView");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			// The value is pushed as a plain number, so it reflects FieldOfView at the moment of
			// the read and does not follow later changes, such as those from a running
			// DOFieldOfView tween.
			float ret = ((CameraFollow2)o).FieldOfView;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow2.FieldOfView");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index FieldOfView on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_TargetOffset(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 TargetOffset");
			// Setters take the receiver from slot 1 and the new value from slot 2, which is how
			// Lua lays out an assignment such as obj.TargetOffset = v.
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			// ToVector3 converts slot 2 into a Vector3 value that is then assigned; no range or
			// length checks happen in this wrapper.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.TargetOffset = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 TargetOffset");
			// An assignment has no result, so nothing is pushed and 0 is returned.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AllowRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 AllowRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			// luaL_checkboolean reads slot 2 as the new flag, which is stored without further
			// checks here.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 AllowRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AllowXRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 AllowXRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowXRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 AllowXRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowXRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_AllowYRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 AllowYRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowYRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 AllowYRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowYRotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_OriginAngle(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 OriginAngle");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.OriginAngle = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 OriginAngle");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OriginAngle on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Distance(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 Distance");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			float arg0;
			// The cast narrows Lua's double to float: 1e40 exceeds the float range and becomes
			// positive infinity, and in-range values keep only about seven significant digits.
			arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Distance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 Distance");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Distance on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_MaxDistance(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 MaxDistance");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			float arg0;
			arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Distance and MaxDistance are written independently; nothing in this callback
			// compares them, so the wrapper leaves the order of the two assignments to the Lua
			// caller.
			obj.MaxDistance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 MaxDistance");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MaxDistance on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ZoomSmoothing(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 ZoomSmoothing");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			float arg0;
			arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The same double-to-float narrowing as in set_Distance applies to the smoothing
			// value.
			obj.ZoomSmoothing = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 ZoomSmoothing");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ZoomSmoothing on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Target(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 Target");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			// CheckObject<Transform> requires slot 2 to hold a Transform, so Lua must pass
			// go.transform rather than a GameObject.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.Target = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 Target");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_FieldOfView(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow2 FieldOfView");
			o = LuaInterface.ToLua.ToObject(L, 1);

			LuaInterface.ToLua.IsNull(o);
			CameraFollow2 obj = (CameraFollow2)o;
			float arg0;
			arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// FieldOfView is narrowed from double to float like the other numeric setters and
			// assigned directly, without passing through DOFieldOfView.
			obj.FieldOfView = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow2 FieldOfView");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index FieldOfView on a nil value");
		}
	}
}
