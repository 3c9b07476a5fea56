/*
 * Exposes a set of game and UI types to Lua through the tolua binding layer. Each Wrap class's
 * Register call declares a Lua class, enum or static library on the given LuaState and attaches C#
 * callbacks to it. Each callback reads its arguments off the Lua stack, calls the C# member and
 * pushes any result back. Every callback takes the raw lua_State pointer and returns how many
 * values it left on the stack, and the callbacks with a catch hand exceptions to toluaL_exception,
 * whose result they return. Enum values reach Lua as plain integers offset by a per-type base, and
 * EnumSettings holds those bases, indexed both by key and by type.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Encodes TweenType for Lua as its underlying integer plus 170000. That offset is 17 *
/// EnumSettings.EnumValueInterval, the key EnumSettings gives TweenType. The constants here are
/// written out rather than read from EnumSettings, so the two have to be changed together.
/// </summary>
public class EnhancedUI_EnhancedScroller_EnhancedScroller_TweenTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginEnum and EndEnum bracket the enum's Lua table. Both members are registered with a
		// getter and a null setter, so Lua can read them but has no setter to assign through.
		L.BeginEnum(typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType));
		L.RegVar("immediate", new LuaInterface.LuaCSFunction(get_immediate), null);
		L.RegVar("linear", new LuaInterface.LuaCSFunction(get_linear), null);
		L.RegFunction("IntToEnum", new LuaInterface.LuaCSFunction(IntToEnum));
		L.EndEnum();
		// Once these delegates are set, generic tolua code that checks or pushes a TweenType goes
		// through CheckType and Push below.
		LuaInterface.TypeTraits<EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType>.Check = new System.Func<System.IntPtr, int, bool>(CheckType);
		LuaInterface.StackTraits<EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType>.Push = new System.Action<System.IntPtr, EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType>(Push);
	}
	static void Push(System.IntPtr L, EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg)
	{
		// Applies the same base offset as the constant getters, so an underlying value of 1
		// reaches Lua as 170001, the number get_linear pushes.
		LuaInterface.ToLua.Push(L, ((int)arg) + 170000);
	}
	static bool CheckType(System.IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType), L, pos);
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_immediate(System.IntPtr L)
	{
		// 170000 is the base with nothing added, the same number Push produces for an underlying
		// value of 0.
		ToLua.Push(L, 170000);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_linear(System.IntPtr L)
	{
		ToLua.Push(L, 170001);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields a double that the int cast truncates, so 1.9 becomes 1; a
		// non-numeric argument reads as 0. A C# enum cast accepts any integer, so whatever number
		// arrives is re-encoded, e.g. 1 comes back as 170001.
		EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType arg0 = (EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)(int)LuaDLL.lua_tonumber(L, 1);
		LuaInterface.ToLua.Push(L, ((int)arg0) + 170000);
		return 1;
	}
}
/// <summary>
/// Assigns each bound enum type a base key, a multiple of EnumValueInterval, and stores that
/// assignment twice so lookups work in both directions. The two dictionaries list the same 40 pairs
/// and have to be edited together.
/// </summary>
public class EnumSettings
{
	/// <summary>
	/// Static field initializers run in textual order, so this must stay above the dictionaries.
	/// Placed below them, it would still be 0 when they are built; every key would be 0, and the
	/// duplicate Add would throw during type initialization. Changing the value later does not
	/// rebuild keys that were already computed.
	/// </summary>
	public static int EnumValueInterval = 10000;
	/// <summary>
	/// Keys step by 10000, so an encoded value's base key is the value minus its remainder modulo
	/// the interval: 170001 gives 170000, which maps to TweenType. An enum whose underlying value
	/// reached 10000 would land in the next type's range.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int,System.Type> key2TypeDict = new System.Collections.Generic.Dictionary<int, System.Type>()
	{
		{0, typeof(UnityEngine.SceneManagement.LoadSceneMode)},
		{1*EnumValueInterval,  typeof(UnityEngine.ReflectionProbe.ReflectionProbeEvent)},
		{2*EnumValueInterval,  typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadResult)},
		{3*EnumValueInterval,  typeof(UnityEngine.LogType)},
		{4*EnumValueInterval,  typeof(UnityEngine.RectTransform.Edge)},
		{5*EnumValueInterval,  typeof(UnityEngine.TextAnchor)},
		{6*EnumValueInterval,  typeof(UnityEngine.UI.GridLayoutGroup.Constraint)},
		{7*EnumValueInterval,  typeof(UnityEngine.UI.Selectable.Transition)},
		{8*EnumValueInterval,  typeof(UnityEngine.UI.Image.Type)},
		{9*EnumValueInterval,  typeof(UnityEngine.UI.Slider.Direction)},
		{10*EnumValueInterval,  typeof(UnityEngine.RuntimePlatform)},
		{11*EnumValueInterval,  typeof(UnityEngine.EventSystems.PointerEventData.InputButton)},
		{12*EnumValueInterval,  typeof(UnityEngine.PrimitiveType)},
		{13*EnumValueInterval,  typeof(UnityEngine.Playables.PlayState)},
		{14*EnumValueInterval,  typeof(UnityEngine.TextAlignment)},
		{15*EnumValueInterval,  typeof(UIJoystick.JoystickMode)},
		{16*EnumValueInterval,  typeof(Nirvana.LocalNotification.CalendarUnit)},
		{17*EnumValueInterval,  typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType)},
		{18*EnumValueInterval,  typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection)},
		{19*EnumValueInterval,  typeof(HedgehogTeam.EasyTouch.EasyTouch.EvtType)},
		{20*EnumValueInterval,  typeof(UnityEngine.AnimatorCullingMode)},
		{21*EnumValueInterval,  typeof(SrpEngine.WebGL.WebGLPlatType)},
		{22*EnumValueInterval,  typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority)},
		{23*EnumValueInterval,  typeof(DG.Tweening.LoopType)},
		{24*EnumValueInterval,  typeof(DG.Tweening.PathMode)},
		{25*EnumValueInterval,  typeof(DG.Tweening.PathType)},
		{26*EnumValueInterval,  typeof(DG.Tweening.RotateMode)},
		{27*EnumValueInterval,  typeof(DG.Tweening.Ease)},
		{28*EnumValueInterval,  typeof(UnityEngine.CameraClearFlags)},
		{29*EnumValueInterval,  typeof(UnityEngine.ThreadPriority)},
		{30*EnumValueInterval,  typeof(UnityEngine.LightType)},
		{31*EnumValueInterval,  typeof(UnityEngine.KeyCode)},
		{32*EnumValueInterval,  typeof(UnityEngine.SkinQuality)},
		{33*EnumValueInterval,  typeof(UnityEngine.Space)},
		{34*EnumValueInterval,  typeof(UnityEngine.CollisionFlags)},
		{35*EnumValueInterval,  typeof(UnityEngine.AnimationBlendMode)},
		{36*EnumValueInterval,  typeof(UnityEngine.QueueMode)},
		{37*EnumValueInterval,  typeof(UnityEngine.PlayMode)},
		{38*EnumValueInterval,  typeof(UnityEngine.WrapMode)},
		{39*EnumValueInterval,  typeof(UnityEngine.SkinWeights)},
	};
	/// <summary>
	/// Reverse map from type to base key. Each entry has to agree with its counterpart in
	/// key2TypeDict, and a type listed twice would make the initializer throw.
	/// </summary>
	public static Dictionary<Type,int> type2KeyDict = new Dictionary<Type, int>()
	{
		{typeof(UnityEngine.SceneManagement.LoadSceneMode), 0},
		{typeof(UnityEngine.ReflectionProbe.ReflectionProbeEvent), 1*EnumValueInterval},
		{typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadResult), 2*EnumValueInterval},
		{typeof(UnityEngine.LogType), 3*EnumValueInterval},
		{typeof(UnityEngine.RectTransform.Edge), 4*EnumValueInterval},
		{typeof(UnityEngine.TextAnchor), 5*EnumValueInterval},
		{typeof(UnityEngine.UI.GridLayoutGroup.Constraint), 6*EnumValueInterval},
		{typeof(UnityEngine.UI.Selectable.Transition), 7*EnumValueInterval},
		{typeof(UnityEngine.UI.Image.Type), 8*EnumValueInterval},
		{typeof(UnityEngine.UI.Slider.Direction), 9*EnumValueInterval},
		{typeof(UnityEngine.RuntimePlatform), 10*EnumValueInterval},
		{typeof(UnityEngine.EventSystems.PointerEventData.InputButton), 11*EnumValueInterval},
		{typeof(UnityEngine.PrimitiveType), 12*EnumValueInterval},
		{typeof(UnityEngine.Playables.PlayState), 13*EnumValueInterval},
		{typeof(UnityEngine.TextAlignment), 14*EnumValueInterval},
		{typeof(UIJoystick.JoystickMode), 15*EnumValueInterval},
		{typeof(Nirvana.LocalNotification.CalendarUnit), 16*EnumValueInterval},
		{typeof(EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType), 17*EnumValueInterval},
		{typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeDirection), 18*EnumValueInterval},
		{typeof(HedgehogTeam.EasyTouch.EasyTouch.EvtType), 19*EnumValueInterval},
		{typeof(UnityEngine.AnimatorCullingMode), 20*EnumValueInterval},
		{typeof(SrpEngine.WebGL.WebGLPlatType), 21*EnumValueInterval},
		{typeof(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority), 22*EnumValueInterval},
		{typeof(DG.Tweening.LoopType), 23*EnumValueInterval},
		{typeof(DG.Tweening.PathMode), 24*EnumValueInterval},
		{typeof(DG.Tweening.PathType), 25*EnumValueInterval},
		{typeof(DG.Tweening.RotateMode), 26*EnumValueInterval},
		{typeof(DG.Tweening.Ease), 27*EnumValueInterval},
		{typeof(UnityEngine.CameraClearFlags), 28*EnumValueInterval},
		{typeof(UnityEngine.ThreadPriority), 29*EnumValueInterval},
		{typeof(UnityEngine.LightType), 30*EnumValueInterval},
		{typeof(UnityEngine.KeyCode), 31*EnumValueInterval},
		{typeof(UnityEngine.SkinQuality), 32*EnumValueInterval},
		{typeof(UnityEngine.Space), 33*EnumValueInterval},
		{typeof(UnityEngine.CollisionFlags), 34*EnumValueInterval},
		{typeof(UnityEngine.AnimationBlendMode), 35*EnumValueInterval},
		{typeof(UnityEngine.QueueMode), 36*EnumValueInterval},
		{typeof(UnityEngine.PlayMode), 37*EnumValueInterval},
		{typeof(UnityEngine.WrapMode), 38*EnumValueInterval},
		{typeof(UnityEngine.SkinWeights), 39*EnumValueInterval},
	};
}
public class FazhenWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registers Fazhen as a Lua class whose base is MonoBehaviour. Each callback below expects
		// self at stack index 1, followed by its arguments.
		L.BeginClass(typeof(Fazhen), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetSize", new LuaInterface.LuaCSFunction(SetSize));
		L.RegFunction("SetRotateY", new LuaInterface.LuaCSFunction(SetRotateY));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetSize(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetSize");
			// The count includes self, so 2 means obj:SetSize(v) with one Vector2. A wrong count
			// throws, and the catch reports it to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetSize");
			Fazhen obj = (Fazhen)LuaInterface.ToLua.CheckObject(L, 1, typeof(Fazhen));
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.SetSize(arg0);
			// Returning 0 tells Lua that the method leaves no results on the stack.
			return 0;
		}
		catch (System.Exception e)
		{
			// The exception becomes a Lua error for the caller, and the value toluaL_exception
			// returns is handed back as the callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotateY(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetRotateY");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetRotateY");
			Fazhen obj = (Fazhen)LuaInterface.ToLua.CheckObject(L, 1, typeof(Fazhen));
			LuaInterface.ToLua.IsNull(obj);
			// luaL_checknumber raises a Lua error for a non-numeric argument. The double it
			// returns is narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetRotateY(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Play");
			// Three slots: self plus the two floats, read in order from indexes 2 and 3.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:Play");
			Fazhen obj = (Fazhen)LuaInterface.ToLua.CheckObject(L, 1, typeof(Fazhen));
			LuaInterface.ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.Play(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
public class FloatTweenWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Binds one static field, speed, and two instance fields. Only the instance accessors read
		// an object from stack index 1.
		L.BeginClass(typeof(FloatTween), typeof(UnityEngine.MonoBehaviour), null);
		L.RegVar("speed", new LuaInterface.LuaCSFunction(get_speed), new LuaInterface.LuaCSFunction(set_speed));
		L.RegVar("distance", new LuaInterface.LuaCSFunction(get_distance), new LuaInterface.LuaCSFunction(set_distance));
		L.RegVar("is_hor", new LuaInterface.LuaCSFunction(get_is_hor), new LuaInterface.LuaCSFunction(set_is_hor));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_speed(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get FloatTween.speed");
			// speed is read off the type itself, so the receiver Lua passes is ignored and every
			// instance sees the same value.
			LuaInterface.LuaDLL.lua_pushinteger(L, FloatTween.speed);
			ToLuaProfile.AddProfileEndSample("l2c:get FloatTween.speed");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_distance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get FloatTween.distance");
			// ToObject is used rather than CheckObject, so a receiver of the wrong type only fails
			// at the cast below. The catch then passes o along with a nil-index message for
			// toluaL_exception to report.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((FloatTween)o).distance;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get FloatTween.distance");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index distance on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_is_hor(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get FloatTween.is_hor");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			bool ret = ((FloatTween)o).is_hor;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get FloatTween.is_hor");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index is_hor on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_speed(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set FloatTween speed");
			// The new value sits at index 2 even for a static field, because index 1 holds the
			// receiver. The int cast truncates toward zero, so 2.9 stores 2 and -2.9 stores -2.
			FloatTween.speed = (int)LuaDLL.luaL_checknumber(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set FloatTween speed");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_distance(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set FloatTween distance");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			FloatTween obj = (FloatTween)o;
			// Read only after the receiver has been resolved and cast, so a wrong receiver fails
			// before a bad value is noticed.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.distance = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set FloatTween distance");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index distance on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_is_hor(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set FloatTween is_hor");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			FloatTween obj = (FloatTween)o;
			// luaL_checkboolean takes the value from index 2. Failures in either the receiver or
			// the value end in the catch below.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_hor = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set FloatTween is_hor");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index is_hor on a nil value");
		}
	}
}
public class FollowTargetWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Binds FollowTarget.Follow, which takes a Transform and a System.Action from Lua.
		L.BeginClass(typeof(FollowTarget), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Follow", new LuaInterface.LuaCSFunction(Follow));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Follow(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Follow");
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:Follow");
			FollowTarget obj = (FollowTarget)LuaInterface.ToLua.CheckObject(L, 1, typeof(FollowTarget));
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			// CheckDelegate turns the Lua function at index 3 into a System.Action that C# can
			// invoke. The count of 3 covers self, the Transform and that function.
			System.Action arg1 = (System.Action)LuaInterface.ToLua.CheckDelegate<System.Action>(L, 3);
			obj.Follow(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
public class FPSSamplerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Exposes two float settings as read-write members and FPSEvent as an event. Lua can only
		// add handlers to that event or remove them.
		L.BeginClass(typeof(FPSSampler), typeof(UnityEngine.MonoBehaviour), null);
		L.RegVar("SamplePeriod", new LuaInterface.LuaCSFunction(get_SamplePeriod), new LuaInterface.LuaCSFunction(set_SamplePeriod));
		L.RegVar("ThresholdDeltaTime", new LuaInterface.LuaCSFunction(get_ThresholdDeltaTime), new LuaInterface.LuaCSFunction(set_ThresholdDeltaTime));
		L.RegVar("FPSEvent", new LuaInterface.LuaCSFunction(get_FPSEvent), new LuaInterface.LuaCSFunction(set_FPSEvent));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_SamplePeriod(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get FPSSampler.SamplePeriod");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((FPSSampler)o).SamplePeriod;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get FPSSampler.SamplePeriod");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SamplePeriod on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ThresholdDeltaTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get FPSSampler.ThresholdDeltaTime");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			float ret = ((FPSSampler)o).ThresholdDeltaTime;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get FPSSampler.ThresholdDeltaTime");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ThresholdDeltaTime on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_FPSEvent(System.IntPtr L)
	{
		ToLuaProfile.AddProfileBeginSample("l2c:getevent FPSEvent");
		// Reading the event does not return its handlers. It pushes a fresh EventObject typed
		// Action<int>; set_FPSEvent expects an EventObject carrying an operation and a function.
		ToLua.Push(L, new LuaInterface.EventObject(typeof(System.Action<int>)));
		ToLuaProfile.AddProfileEndSample("l2c:getevent FPSEvent");
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_SamplePeriod(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set FPSSampler SamplePeriod");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			FPSSampler obj = (FPSSampler)o;
			// The float is read only after the receiver has been cast, so a wrong receiver is
			// reported before a bad value.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SamplePeriod = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set FPSSampler SamplePeriod");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SamplePeriod on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ThresholdDeltaTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set FPSSampler ThresholdDeltaTime");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			FPSSampler obj = (FPSSampler)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.ThresholdDeltaTime = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set FPSSampler ThresholdDeltaTime");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ThresholdDeltaTime on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_FPSEvent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:setevent FPSEvent");
			LuaInterface.EventObject op;
			FPSSampler obj = (FPSSampler)LuaInterface.ToLua.CheckObject(L, 1, typeof(FPSSampler));
			// Only userdata is accepted at index 2. Plainly assigning a function or nil is
			// rejected with the message below, because the event can only be changed by adding or
			// removing a handler.
			if (LuaDLL.lua_isuserdata(L, 2) != 0)
			{
				op = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(op);
			}
			else
			{
				// Closes the profiling sample on this early exit too, pairing it with the one
				// opened at the top.
				ToLuaProfile.AddProfileEndSample("l2c:setevent FPSEvent");
				return LuaDLL.luaL_throw(L, "The event 'FPSSampler.FPSEvent' can only appear on the left hand side of += or -= when used outside of the type 'FPSSampler'");
			}
			// op.func is cast to Action<int>, the event's handler type, and a delegate of another
			// type throws InvalidCastException into the catch. An op other than Add or Sub changes
			// nothing and still returns 0.
			if (op.op == LuaInterface.EventOp.Add)
			{
				System.Action<int> ev = (System.Action<int>)op.func;
				obj.FPSEvent += ev;
			}
			else if (op.op == LuaInterface.EventOp.Sub)
			{
				System.Action<int> ev = (System.Action<int>)op.func;
				// Removing a handler that was never added leaves the event unchanged, as with any
				// C# delegate removal.
				obj.FPSEvent -= ev;
			}
			ToLuaProfile.AddProfileEndSample("l2c:setevent FPSEvent");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
public class GameLayersWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs creates a plain table rather than a class, so there is no receiver, and
		// the getters read nothing from the stack.
		L.BeginStaticLibs("GameLayers");
		// Every entry is registered with a null setter, so Lua can read these seven layers but not
		// assign them.
		L.RegVar("Default", new LuaInterface.LuaCSFunction(get_Default), null);
		L.RegVar("Clickable", new LuaInterface.LuaCSFunction(get_Clickable), null);
		L.RegVar("MainRole", new LuaInterface.LuaCSFunction(get_MainRole), null);
		L.RegVar("Role", new LuaInterface.LuaCSFunction(get_Role), null);
		L.RegVar("UI3D", new LuaInterface.LuaCSFunction(get_UI3D), null);
		L.RegVar("UI3DTerrain", new LuaInterface.LuaCSFunction(get_UI3DTerrain), null);
		L.RegVar("UIScene", new LuaInterface.LuaCSFunction(get_UIScene), null);
		L.EndStaticLibs();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Default(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.Default");
			// The value is read at access time rather than cached at registration, so Lua sees
			// whatever GameLayers.Default holds when it is asked.
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.Default);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.Default");
			return 1;
		}
		catch (System.Exception e)
		{
			// Same conversion as the other callbacks: the exception becomes a Lua error, and
			// toluaL_exception's result is returned.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Clickable(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.Clickable");
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.Clickable);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.Clickable");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_MainRole(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.MainRole");
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.MainRole);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.MainRole");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Role(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.Role");
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.Role);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.Role");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UI3D(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.UI3D");
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.UI3D);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.UI3D");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UI3DTerrain(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.UI3DTerrain");
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.UI3DTerrain);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.UI3DTerrain");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_UIScene(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get GameLayers.UIScene");
			// The last of the seven getters; each pushes its member with lua_pushinteger, so Lua
			// receives integers rather than floats.
			LuaInterface.LuaDLL.lua_pushinteger(L, GameLayers.UIScene);
			ToLuaProfile.AddProfileEndSample("l2c:get GameLayers.UIScene");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
