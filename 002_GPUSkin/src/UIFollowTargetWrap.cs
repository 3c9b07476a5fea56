/// <summary>
/// Exposes UIFollowTarget to Lua: Register must run against a LuaState before scripts can use the
/// type, and binds one static function and three read-write properties to the callbacks below. Each
/// callback reads its arguments from the Lua stack by position, calls the component, pushes any
/// result and returns how many values it pushed. Exceptions are caught in every callback and turned
/// into Lua errors so they do not cross back into native Lua code.
/// </summary>
public class UIFollowTargetWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is given as the base type so Lua lookups can reach base-class members;
		// every RegFunction and RegVar call must sit between BeginClass and EndClass.
		L.BeginClass(typeof(UIFollowTarget), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("CalculateScreenPosition", new LuaInterface.LuaCSFunction(CalculateScreenPosition));
		// Each RegVar pairs a getter with a setter, so Lua reads of Target go to get_Target and
		// assignments go to set_Target.
		L.RegVar("Target", new LuaInterface.LuaCSFunction(get_Target), new LuaInterface.LuaCSFunction(set_Target));
		L.RegVar("Canvas", new LuaInterface.LuaCSFunction(get_Canvas), new LuaInterface.LuaCSFunction(set_Canvas));
		L.RegVar("Camera", new LuaInterface.LuaCSFunction(get_Camera), new LuaInterface.LuaCSFunction(set_Camera));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be called back from native Lua through a function
	/// pointer, as AOT platforms require.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CalculateScreenPosition(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CalculateScreenPosition");
			// This is called as a plain function with no self, so exactly four arguments are
			// required, and a wrong count fails before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:CalculateScreenPosition");
			// Index 1 is read as a Vector3 without a type check, while indexes 2 to 4 are checked
			// against Camera, Canvas and RectTransform.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Camera arg1 = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			UnityEngine.Canvas arg2 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.Canvas));
			UnityEngine.RectTransform arg3 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector3 o = UIFollowTarget.CalculateScreenPosition(arg0, arg1, arg2, arg3);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Target(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIFollowTarget.Target");
			// Index 1 holds the component the property is read from; o is declared before the try
			// so the catch can pass it to the error report.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform ret = ((UIFollowTarget)o).Target;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIFollowTarget.Target");
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Canvas(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIFollowTarget.Canvas");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Canvas ret = ((UIFollowTarget)o).Canvas;
			// Canvas is a sealed class, so PushSealed needs no runtime subtype lookup; Transform
			// in get_Target can be a subclass such as RectTransform, so it uses Push.
			LuaInterface.ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIFollowTarget.Canvas");
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Canvas on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Camera(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UIFollowTarget.Camera");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Camera ret = ((UIFollowTarget)o).Camera;
			LuaInterface.ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UIFollowTarget.Camera");
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Camera on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Target(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIFollowTarget Target");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIFollowTarget obj = (UIFollowTarget)o;
			// The new value comes from index 2, after the component at index 1.
			UnityEngine.Transform val = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.Target = val;
			ToLuaProfile.AddProfileEndSample("l2c:set UIFollowTarget Target");
			// Setters push nothing, so zero results are returned.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Canvas(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIFollowTarget Canvas");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIFollowTarget obj = (UIFollowTarget)o;
			UnityEngine.Canvas val = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Canvas));
			obj.Canvas = val;
			ToLuaProfile.AddProfileEndSample("l2c:set UIFollowTarget Canvas");
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Canvas on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_Camera(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UIFollowTarget Camera");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UIFollowTarget obj = (UIFollowTarget)o;
			UnityEngine.Camera val = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			obj.Camera = val;
			ToLuaProfile.AddProfileEndSample("l2c:set UIFollowTarget Camera");
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Camera on a nil value");
		}
	}
}
