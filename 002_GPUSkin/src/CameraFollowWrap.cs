/// <summary>
/// Exposes the CameraFollow component to Lua through the tolua binding layer. Register must run
/// once against a LuaState so that Lua sees a CameraFollow class deriving from MonoBehaviour, with
/// fourteen methods and eleven read/write properties, each routed to one of the static callbacks
/// below. Every callback gets the raw Lua state, reads its arguments from numbered stack slots,
/// forwards the call to CameraFollow, pushes any result and returns how many values it pushed. Slot
/// 1 holds the instance for instance members and the first real argument for the static Bind and
/// SetCameraCullingPosition. Managed exceptions are caught in each callback and handed to
/// toluaL_exception, which reports them to Lua as errors.
/// </summary>
public class CameraFollowWrap
{
	/// <summary>
	/// Builds the Lua-side class table; the callbacks are only reachable from Lua after this runs.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class with MonoBehaviour as its base, so inherited members resolve
		// through the base binding; every RegFunction and RegVar below attaches to this open
		// class, which is why they must come between BeginClass and EndClass.
		L.BeginClass(typeof(CameraFollow), typeof(UnityEngine.MonoBehaviour));
		// Each RegFunction maps a Lua-visible name to a static callback, so a Lua call such as
		// cam:Swipe(1, 2) lands in Swipe below with three values on the stack.
		L.RegFunction("SetDistanceChangeCallback", new LuaInterface.LuaCSFunction(SetDistanceChangeCallback));
		L.RegFunction("DOFieldOfView", new LuaInterface.LuaCSFunction(DOFieldOfView));
		L.RegFunction("Swipe", new LuaInterface.LuaCSFunction(Swipe));
		L.RegFunction("Pinch", new LuaInterface.LuaCSFunction(Pinch));
		L.RegFunction("SyncImmediate", new LuaInterface.LuaCSFunction(SyncImmediate));
		L.RegFunction("SyncRotation", new LuaInterface.LuaCSFunction(SyncRotation));
		L.RegFunction("CreateFocalPoint", new LuaInterface.LuaCSFunction(CreateFocalPoint));
		L.RegFunction("ClearFocalPoint", new LuaInterface.LuaCSFunction(ClearFocalPoint));
		L.RegFunction("MoveToTarget", new LuaInterface.LuaCSFunction(MoveToTarget));
		L.RegFunction("SetZoomSmoothing", new LuaInterface.LuaCSFunction(SetZoomSmoothing));
		L.RegFunction("GetZoomSmoothing", new LuaInterface.LuaCSFunction(GetZoomSmoothing));
		L.RegFunction("ChangeAngle", new LuaInterface.LuaCSFunction(ChangeAngle));
		L.RegFunction("Bind", new LuaInterface.LuaCSFunction(Bind));
		L.RegFunction("SetCameraCullingPosition", new LuaInterface.LuaCSFunction(SetCameraCullingPosition));
		// RegVar pairs a getter with a setter: reading cam.TargetOffset in Lua runs
		// get_TargetOffset, and assigning to it runs set_TargetOffset with the new value in slot
		// 2.
		L.RegVar("TargetOffset", new LuaInterface.LuaCSFunction(get_TargetOffset), new LuaInterface.LuaCSFunction(set_TargetOffset));
		L.RegVar("AllowRotation", new LuaInterface.LuaCSFunction(get_AllowRotation), new LuaInterface.LuaCSFunction(set_AllowRotation));
		L.RegVar("AllowXRotation", new LuaInterface.LuaCSFunction(get_AllowXRotation), new LuaInterface.LuaCSFunction(set_AllowXRotation));
		L.RegVar("AllowYRotation", new LuaInterface.LuaCSFunction(get_AllowYRotation), new LuaInterface.LuaCSFunction(set_AllowYRotation));
		L.RegVar("OriginAngle", new LuaInterface.LuaCSFunction(get_OriginAngle), new LuaInterface.LuaCSFunction(set_OriginAngle));
		L.RegVar("MaxDistance", new LuaInterface.LuaCSFunction(get_MaxDistance), new LuaInterface.LuaCSFunction(set_MaxDistance));
		L.RegVar("ZoomSmoothing", new LuaInterface.LuaCSFunction(get_ZoomSmoothing), new LuaInterface.LuaCSFunction(set_ZoomSmoothing));
		L.RegVar("Target", new LuaInterface.LuaCSFunction(get_Target), new LuaInterface.LuaCSFunction(set_Target));
		L.RegVar("Distance", new LuaInterface.LuaCSFunction(get_Distance), new LuaInterface.LuaCSFunction(set_Distance));
		L.RegVar("FieldOfView", new LuaInterface.LuaCSFunction(get_FieldOfView), new LuaInterface.LuaCSFunction(set_FieldOfView));
		L.RegVar("AutoRotation", new LuaInterface.LuaCSFunction(get_AutoRotation), new LuaInterface.LuaCSFunction(set_AutoRotation));
		// Closes the class opened by BeginClass; registering further members for CameraFollow
		// after this would need a new BeginClass.
		L.EndClass();
	}
	/// <summary>
	/// MonoPInvokeCallback lets ahead-of-time compiled builds pass this method to native Lua as a
	/// function pointer, which requires it to be static and to take only the IntPtr state.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetDistanceChangeCallback(System.IntPtr L)
	{
		try
		{
			// The profiler sample brackets only the argument-count check, so the time spent inside
			// CameraFollow itself is not counted in this sample.
			ToLuaProfile.AddProfileBeginSample("l2c:SetDistanceChangeCallback");
			// Two slots are expected: the instance and the callback, as in
			// cam:SetDistanceChangeCallback(fn); any other count raises an error before the
			// instance is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetDistanceChangeCallback");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// CheckDelegate turns the Lua function in slot 2 into a System.Action that
			// CameraFollow can store and invoke later from C#.
			System.Action arg0 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 2);
			obj.SetDistanceChangeCallback(arg0);
			// Returning 0 tells Lua that nothing was pushed, so the call yields no values.
			return 0;
		}
		catch (System.Exception e)
		{
			// Any exception thrown above, including failed argument checks, is converted here; the
			// returned count comes from toluaL_exception rather than from this method.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOFieldOfView(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOFieldOfView");
			// Three slots: the instance followed by two numbers, as in cam:DOFieldOfView(a, b).
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DOFieldOfView");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// luaL_checknumber returns a double that is narrowed to float, so a Lua value of 0.1
			// arrives as the nearest float, 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// The Tweener returned by CameraFollow is pushed back as a userdata object, and the
			// method returns 1 so Lua receives it as the call's single result.
			DG.Tweening.Tweener o = obj.DOFieldOfView(arg0, arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Swipe(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Swipe");
			// Three slots: the instance and two numbers; each number is checked separately, so a
			// non-number in slot 3 fails even when slot 2 is valid.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:Swipe");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.Swipe(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Pinch(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Pinch");
			// Two slots: the instance and one number.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Pinch");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Pinch(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SyncImmediate(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SyncImmediate");
			// Only the instance is expected, so cam:SyncImmediate() passes the check and
			// cam:SyncImmediate(x) fails it.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SyncImmediate");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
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
	static int SyncRotation(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SyncRotation");
			// Same single-slot rule as SyncImmediate: only the instance may be on the stack.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SyncRotation");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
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
	static int CreateFocalPoint(System.IntPtr L)
	{
		try
		{
			// CreateFocalPoint has no fixed argument count, so it branches on the stack height
			// instead of calling CheckArgsCount, and it records no profiler samples.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// One slot means the call was cam:CreateFocalPoint() with no argument, and
			// CameraFollow receives null for the GameObject.
			if (count == 1)
			{
				CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				obj.CreateFocalPoint(null);
				return 0;
			}
			else if (count == 2)
			{
				CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// This path uses the non-generic CheckObject with an explicit Type, then casts the
				// returned object to GameObject.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				obj.CreateFocalPoint(arg0);
				return 0;
			}
			// Reached for zero slots or three and more, as in cam:CreateFocalPoint(go, 1); the
			// error names the method so the Lua message points at the bad call.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CameraFollow.CreateFocalPoint");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ClearFocalPoint(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ClearFocalPoint");
			// Only the instance is expected; any extra argument is an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ClearFocalPoint");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.ClearFocalPoint();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int MoveToTarget(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:MoveToTarget");
			// Only the instance is expected; any extra argument is an error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:MoveToTarget");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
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
	static int SetZoomSmoothing(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetZoomSmoothing");
			// Two slots: the instance and the new value, narrowed from double to float before it
			// is passed on.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetZoomSmoothing");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetZoomSmoothing(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetZoomSmoothing(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetZoomSmoothing");
			// Only the instance is expected; the result is the one value returned to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetZoomSmoothing");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			float o = obj.GetZoomSmoothing();
			// The float is widened to a Lua number (double), which is exact, so reading back a
			// value set through SetZoomSmoothing yields the float as stored.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ChangeAngle(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ChangeAngle");
			// Two slots: the instance and a vector value.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ChangeAngle");
			CameraFollow obj = (CameraFollow)LuaInterface.ToLua.CheckObject<CameraFollow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Slot 2 is converted to a UnityEngine.Vector2 by ToVector2, unlike the numeric
			// methods, which use luaL_checknumber.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.ChangeAngle(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Bind(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Bind");
			// Bind is static, so Lua calls it as CameraFollow.Bind(go) with no instance, and slot
			// 1 is the GameObject itself.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Bind");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			CameraFollow o = CameraFollow.Bind(arg0);
			// The CameraFollow returned for the GameObject is pushed as the single result, so Lua
			// can keep it and call instance members on it.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetCameraCullingPosition(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetCameraCullingPosition");
			// Static like Bind: four slots with no instance, three numbers followed by a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetCameraCullingPosition");
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// luaL_checkboolean takes slot 4 as a bool; the three numbers before it are each
			// narrowed from double to float.
			bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
			CameraFollow.SetCameraCullingPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_TargetOffset(System.IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read from slot 1
		// to toluaL_exception, which uses it together with the message when reporting the error.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.TargetOffset");
			// ToObject reads slot 1 without a type check; if it holds something other than a
			// CameraFollow, the cast below throws InvalidCastException, which the catch reports.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Vector3 ret = ((CameraFollow)o).TargetOffset;
			// The Vector3 is a struct, so Lua receives its value; changing the vector on the Lua
			// side does not change TargetOffset until it is assigned back through
			// set_TargetOffset.
			LuaInterface.ToLua.Push(L, ret);
			// In the getters the profiler sample ends after the value is pushed, so it covers the
			// property read itself.
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.TargetOffset");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetOffset on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_AllowRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.AllowRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow)o).AllowRotation;
			// Booleans are pushed as native Lua booleans, not as objects.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.AllowRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_AllowXRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.AllowXRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow)o).AllowXRotation;
			// Same pattern as get_AllowRotation, for the X-axis flag.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.AllowXRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowXRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_AllowYRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.AllowYRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow)o).AllowYRotation;
			// Same pattern as get_AllowRotation, for the Y-axis flag.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.AllowYRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowYRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_OriginAngle(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.OriginAngle");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Vector2 ret = ((CameraFollow)o).OriginAngle;
			// Pushed by value like TargetOffset; Lua gets a copy of the Vector2.
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.OriginAngle");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OriginAngle on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MaxDistance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.MaxDistance");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow)o).MaxDistance;
			// The float is widened to a Lua number; the getter returns 1 because exactly one value
			// was pushed.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.MaxDistance");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MaxDistance on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ZoomSmoothing(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.ZoomSmoothing");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow)o).ZoomSmoothing;
			// This property getter and the GetZoomSmoothing method are registered separately, so
			// Lua can read the value either as cam.ZoomSmoothing or as cam:GetZoomSmoothing().
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.ZoomSmoothing");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ZoomSmoothing on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Target(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.Target");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform ret = ((CameraFollow)o).Target;
			// Transform is a Unity object and is pushed as a reference, so Lua operations on it
			// act on the live Transform.
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.Target");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Distance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.Distance");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow)o).Distance;
			// Same numeric pattern as get_MaxDistance.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.Distance");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Distance on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_FieldOfView(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.FieldOfView");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((CameraFollow)o).FieldOfView;
			// Same numeric pattern as get_MaxDistance.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.FieldOfView");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index FieldOfView on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_AutoRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get CameraFollow.AutoRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			bool ret = ((CameraFollow)o).AutoRotation;
			// Same boolean pattern as get_AllowRotation.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get CameraFollow.AutoRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AutoRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_TargetOffset(System.IntPtr L)
	{
		// As in the getters, o sits outside the try so the catch can report it alongside the error
		// message.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow TargetOffset");
			// In a setter, slot 1 is the instance and slot 2 is the value on the right side of the
			// Lua assignment.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// ToVector3 converts slot 2 into a UnityEngine.Vector3 before it is stored.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			obj.TargetOffset = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow TargetOffset");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetOffset on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_AllowRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow AllowRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// luaL_checkboolean requires a boolean in slot 2; a number such as 1 is rejected
			// rather than treated as true.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow AllowRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_AllowXRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow AllowXRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Same boolean check as set_AllowRotation.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowXRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow AllowXRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowXRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_AllowYRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow AllowYRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Same boolean check as set_AllowRotation.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AllowYRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow AllowYRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AllowYRotation on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_OriginAngle(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow OriginAngle");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Converted with ToVector2, matching how ChangeAngle reads its vector argument.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.OriginAngle = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow OriginAngle");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index OriginAngle on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_MaxDistance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow MaxDistance");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Narrowed from double to float before it is stored, so a Lua value such as 12.3 is
			// stored as the nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MaxDistance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow MaxDistance");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MaxDistance on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ZoomSmoothing(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow ZoomSmoothing");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Narrowed to float like MaxDistance; this property setter is registered separately
			// from the SetZoomSmoothing method.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ZoomSmoothing = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow ZoomSmoothing");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ZoomSmoothing on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Target(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow Target");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Unlike the instance in slot 1, the new target in slot 2 goes through
			// CheckObject<Transform>, so a value of the wrong type raises an error instead of
			// reaching the property.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.Target = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow Target");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Distance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow Distance");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Narrowed to float like MaxDistance.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Distance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow Distance");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Distance on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_FieldOfView(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow FieldOfView");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Narrowed to float like MaxDistance; this writes the property directly, while
			// DOFieldOfView goes through a tween that it returns.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.FieldOfView = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow FieldOfView");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index FieldOfView on a nil value");
		}
	}
	
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_AutoRotation(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set CameraFollow AutoRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			CameraFollow obj = (CameraFollow)o;
			// Same boolean check as set_AllowRotation; returns 0 because an assignment yields no
			// values.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.AutoRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set CameraFollow AutoRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AutoRotation on a nil value");
		}
	}
}
