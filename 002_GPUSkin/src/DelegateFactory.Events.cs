// ToLua's generated DelegateFactory header: the table of delegate makers, the *_Event classes whose Call or
// CallWithSelf a made delegate is bound to (they call the Lua function, with self first for CallWithSelf),
// and the factory methods Register names that were not generated yet.
using System;
using System.Collections.Generic;
using LuaInterface;

public partial class DelegateFactory
{
	/// <summary>
	/// The common shape of every factory here: the Lua function, an optional self table, and flag,
	/// which picks whether the made delegate passes self first. It returns the base Delegate so
	/// that one table can hold makers for every delegate type.
	/// </summary>
	public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);
	/// <summary>
	/// Maps a delegate type to its maker. Add fills it with Dictionary.Add, so registering the same
	/// delegate type twice throws ArgumentException.
	/// </summary>
	public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();
	/// <summary>
	/// The one instance whose instance methods, the factories and their Check_ and Push_ partners,
	/// Add's method groups are bound to.
	/// </summary>
	static DelegateFactory factory = new DelegateFactory();

	/// <summary>
	/// Runs Register. Nothing in this file reaches dict or the traits before that.
	/// </summary>
	public static void Init()
	{
		Register();
	}

	// Delegate types LuaBinder and the wraps create that Register does not list.
	static void RegisterUnlisted()
	{
		// Each line registers one delegate type through Add. The three method groups are that
		// type's maker, its Lua stack check and its Lua stack push, all named after the type's
		// flattened full name.
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DragHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DragHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DragHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_TwistHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_TwistHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_TwistHandler);
		Add(factory.HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler, factory.Check_HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler, factory.Push_HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler);
		// Action<PlayableDirector>, whose maker is defined further down in this file, is
		// registered here rather than in Register.
		Add(factory.System_Action_UnityEngine_Playables_PlayableDirector, factory.Check_System_Action_UnityEngine_Playables_PlayableDirector, factory.Push_System_Action_UnityEngine_Playables_PlayableDirector);
		// Canvas.WillRenderCanvases takes no arguments, so its maker, defined below, wraps the Lua
		// function in the plain VoidEvent.
		Add(factory.UnityEngine_Canvas_WillRenderCanvases, factory.Check_UnityEngine_Canvas_WillRenderCanvases, factory.Push_UnityEngine_Canvas_WillRenderCanvases);
	}

	/// <summary>
	/// Wires one delegate type T into four places: dict, for lookup by Type; DelegateTraits, with
	/// the typed maker; TypeTraits, with the stack check; and StackTraits, with the push. T is
	/// inferred from the maker. For example, the PlayableDirector line makes T =
	/// Action&lt;PlayableDirector&gt;.
	/// </summary>
	static void Add<T>(Func<LuaFunction, LuaTable, bool, T> create, Func<IntPtr, int, bool> check, Action<IntPtr, T> push) where T : Delegate
	{
		// create.Invoke has the DelegateCreate parameters and returns a T, which converts to
		// Delegate because T is constrained to Delegate. A duplicate T throws here, before any
		// trait is overwritten.
		dict.Add(typeof(T), new DelegateCreate(create.Invoke));
		DelegateTraits<T>.Init(create);
		TypeTraits<T>.Init(check);
		StackTraits<T>.Push = push;
	}

	/// <summary>
	/// The target of delegates with no arguments and no result. The LuaDelegate base holds func and
	/// self, which Call and CallWithSelf read.
	/// </summary>
	public class VoidEvent : LuaDelegate
	{
		public VoidEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		/// <summary>
		/// Calls the Lua function with no arguments, ignoring self. The factories bind this when
		/// flag is false.
		/// </summary>
		public void Call()
		{
			func.Call();
		}

		/// <summary>
		/// Passes self as the only argument, so a Lua function written as a method, with colon
		/// syntax, gets its table as self. The factories bind this when flag is true.
		/// </summary>
		public void CallWithSelf()
		{
			func.Call(self);
		}
	}

	/// <summary>
	/// The target of delegates that return a value and take no arguments. Unlike System.Func, the
	/// result type R comes first, and any argument types follow it in the larger versions below.
	/// </summary>
	public class FuncEvent<R> : LuaDelegate
	{
		public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public R Call()
		{
			// Invoke<R> calls the Lua function and reads its result back as R. A DOTween getter,
			// for example, gets the current value this way.
			return func.Invoke<R>();
		}

		public R CallWithSelf()
		{
			return func.Invoke<R>(self);
		}
	}

	/// <summary>
	/// One argument of type A, passed straight through. With CallWithSelf the Lua function sees
	/// (self, a).
	/// </summary>
	public class VoidEvent<A> : LuaDelegate
	{
		public VoidEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public void Call(A a)
		{
			func.Call(a);
		}

		public void CallWithSelf(A a)
		{
			func.Call(self, a);
		}
	}

	/// <summary>
	/// One argument, result first: Predicate&lt;int&gt; becomes FuncEvent&lt;bool, int&gt;, and
	/// Func&lt;float, bool&gt; becomes FuncEvent&lt;bool, float&gt;.
	/// </summary>
	public class FuncEvent<R, A> : LuaDelegate
	{
		public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public R Call(A a)
		{
			return func.Invoke<R>(a);
		}

		/// <summary>
		/// The self table is inserted before a, so the Lua function receives two values and returns
		/// the one read as R.
		/// </summary>
		public R CallWithSelf(A a)
		{
			return func.Invoke<R>(self, a);
		}
	}

	/// <summary>
	/// Two arguments, passed in order A then B. Action&lt;string, string&gt; becomes
	/// VoidEvent&lt;string, string&gt;.
	/// </summary>
	public class VoidEvent<A, B> : LuaDelegate
	{
		public VoidEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public void Call(A a, B b)
		{
			func.Call(a, b);
		}

		public void CallWithSelf(A a, B b)
		{
			func.Call(self, a, b);
		}
	}

	/// <summary>
	/// Result R plus two arguments. Comparison&lt;int&gt; becomes FuncEvent&lt;int, int, int&gt;:
	/// Call(x, y) returns what Lua returns for (x, y).
	/// </summary>
	public class FuncEvent<R, A, B> : LuaDelegate
	{
		public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public R Call(A a, B b)
		{
			return func.Invoke<R>(a, b);
		}

		public R CallWithSelf(A a, B b)
		{
			return func.Invoke<R>(self, a, b);
		}
	}

	/// <summary>
	/// Three arguments. ScrollerScrolledDelegate's target, for example, is
	/// VoidEvent&lt;EnhancedScroller, Vector2, float&gt;.
	/// </summary>
	public class VoidEvent<A, B, C> : LuaDelegate
	{
		public VoidEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public void Call(A a, B b, C c)
		{
			func.Call(a, b, c);
		}

		public void CallWithSelf(A a, B b, C c)
		{
			func.Call(self, a, b, c);
		}
	}

	/// <summary>
	/// Result R plus three arguments. InputField.OnValidateInput becomes FuncEvent&lt;char, string,
	/// int, char&gt;: text, index and typed character in, a character out.
	/// </summary>
	public class FuncEvent<R, A, B, C> : LuaDelegate
	{
		public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public R Call(A a, B b, C c)
		{
			return func.Invoke<R>(a, b, c);
		}

		public R CallWithSelf(A a, B b, C c)
		{
			return func.Invoke<R>(self, a, b, c);
		}
	}

	/// <summary>
	/// Four arguments, the most of any shape here. ScrollerSnappedDelegate uses it for a scroller,
	/// two ints and a cell view.
	/// </summary>
	public class VoidEvent<A, B, C, D> : LuaDelegate
	{
		public VoidEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public void Call(A a, B b, C c, D d)
		{
			func.Call(a, b, c, d);
		}

		public void CallWithSelf(A a, B b, C c, D d)
		{
			func.Call(self, a, b, c, d);
		}
	}

	/// <summary>
	/// Result plus four arguments. DOTween's EaseFunction is FuncEvent&lt;float, float, float,
	/// float, float&gt;, one float returned from four floats. With self, Lua receives five values.
	/// </summary>
	public class FuncEvent<R, A, B, C, D> : LuaDelegate
	{
		public FuncEvent(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}

		public R Call(A a, B b, C c, D d)
		{
			return func.Invoke<R>(a, b, c, d);
		}

		public R CallWithSelf(A a, B b, C c, D d)
		{
			return func.Invoke<R>(self, a, b, c, d);
		}
	}

	/// <summary>
	/// Fixes VoidEvent to RaycastHit, the one argument of ClickManager.ClickGroundDelegate in
	/// ClickManager.cs, so a Lua ground listener receives the hit.
	/// </summary>
	public class ClickManager_ClickGroundDelegate_Event : VoidEvent<UnityEngine.RaycastHit>
	{
		public ClickManager_ClickGroundDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The DOGetter events below are FuncEvent&lt;T&gt; with no arguments: the Lua function returns
	/// the value being tweened. Here that value is a Color.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : FuncEvent<UnityEngine.Color>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : FuncEvent<UnityEngine.Quaternion>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : FuncEvent<UnityEngine.Rect>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : FuncEvent<UnityEngine.Vector2>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : FuncEvent<UnityEngine.Vector3>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : FuncEvent<UnityEngine.Vector4>
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The numeric getters, from double through ulong, differ only in the type the Lua result is
	/// read back as.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_double_Event : FuncEvent<double>
	{
		public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_float_Event : FuncEvent<float>
	{
		public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_int_Event : FuncEvent<int>
	{
		public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_long_Event : FuncEvent<long>
	{
		public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_string_Event : FuncEvent<string>
	{
		public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_uint_Event : FuncEvent<uint>
	{
		public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOGetter_ulong_Event : FuncEvent<ulong>
	{
		public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The DOSetter events are VoidEvent&lt;T&gt;: each tween step hands the new value, here a
	/// Color, to the Lua function, which returns nothing.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : VoidEvent<UnityEngine.Color>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : VoidEvent<UnityEngine.Quaternion>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : VoidEvent<UnityEngine.Rect>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : VoidEvent<UnityEngine.Vector2>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : VoidEvent<UnityEngine.Vector3>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : VoidEvent<UnityEngine.Vector4>
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// As with the getters, the numeric setters, from double through ulong, differ only in the type
	/// of the value passed to Lua.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_double_Event : VoidEvent<double>
	{
		public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_float_Event : VoidEvent<float>
	{
		public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_int_Event : VoidEvent<int>
	{
		public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_long_Event : VoidEvent<long>
	{
		public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_string_Event : VoidEvent<string>
	{
		public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_uint_Event : VoidEvent<uint>
	{
		public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class DG_Tweening_Core_DOSetter_ulong_Event : VoidEvent<ulong>
	{
		public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The EasyTouch handler events that follow all take one Gesture, except the IsReady one
	/// further on, which takes none.
	/// </summary>
	public class HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DragHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// A plain VoidEvent: this EasyTouch event passes nothing to Lua.
	/// </summary>
	public class HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event : VoidEvent
	{
		public HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_PinchHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_TwistHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event : VoidEvent<HedgehogTeam.EasyTouch.Gesture>
	{
		public HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The three Nirvana event-trigger events differ in the event data handed to Lua: axis, base or
	/// pointer.
	/// </summary>
	public class Nirvana_EventTriggerListener_AxisEventDelegate_Event : VoidEvent<UnityEngine.EventSystems.AxisEventData>
	{
		public Nirvana_EventTriggerListener_AxisEventDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Nirvana_EventTriggerListener_BaseEventDelegate_Event : VoidEvent<UnityEngine.EventSystems.BaseEventData>
	{
		public Nirvana_EventTriggerListener_BaseEventDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Nirvana_EventTriggerListener_PointerEventDelegate_Event : VoidEvent<UnityEngine.EventSystems.PointerEventData>
	{
		public Nirvana_EventTriggerListener_PointerEventDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Spine's per-entry callbacks pass the TrackEntry. The event-carrying variant below also
	/// passes the Spine.Event as a second argument.
	/// </summary>
	public class Spine_AnimationState_TrackEntryDelegate_Event : VoidEvent<Spine.TrackEntry>
	{
		public Spine_AnimationState_TrackEntryDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Spine_AnimationState_TrackEntryEventDelegate_Event : VoidEvent<Spine.TrackEntry, Spine.Event>
	{
		public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Spine_Unity_MeshGeneratorDelegate_Event : VoidEvent<Spine.Unity.MeshGeneratorBuffers>
	{
		public Spine_Unity_MeshGeneratorDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event : VoidEvent<Spine.Unity.SkeletonGraphic>
	{
		public Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class Spine_Unity_UpdateBonesDelegate_Event : VoidEvent<Spine.Unity.ISkeletonAnimation>
	{
		public Spine_Unity_UpdateBonesDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Connect passes one bool, Disconnect passes nothing, and Receive passes a byte array and an
	/// int.
	/// </summary>
	public class SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event : VoidEvent<bool>
	{
		public SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event : VoidEvent
	{
		public SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event : VoidEvent<byte[], int>
	{
		public SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// A two-argument event: the loaded AssetBundle and a WebGLLoadUtility.LoadResult, in that
	/// order.
	/// </summary>
	public class System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event : VoidEvent<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult>
	{
		public System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Three arguments in order: a Camera, a Vector3 and a Quaternion.
	/// </summary>
	public class System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion_Event : VoidEvent<UnityEngine.Camera, UnityEngine.Vector3, UnityEngine.Quaternion>
	{
		public System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_UnityEngine_Cubemap_Event : VoidEvent<UnityEngine.Cubemap>
	{
		public System_Action_UnityEngine_Cubemap_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_UnityEngine_GameObject_Event : VoidEvent<UnityEngine.GameObject>
	{
		public System_Action_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event : VoidEvent<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent>
	{
		public System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_UnityEngine_Texture_Event : VoidEvent<UnityEngine.Texture>
	{
		public System_Action_UnityEngine_Texture_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_bool_Event : VoidEvent<bool>
	{
		public System_Action_bool_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// A bool first, then a WebGLSharedBuffers.SharedBuffer.
	/// </summary>
	public class System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event : VoidEvent<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer>
	{
		public System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// A bool and a read-only NativeArray of bytes. Lua receives the ReadOnly struct as it is
	/// given.
	/// </summary>
	public class System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event : VoidEvent<bool, Unity.Collections.NativeArray<byte>.ReadOnly>
	{
		public System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_bool_int_Event : VoidEvent<bool, int>
	{
		public System_Action_bool_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The three-argument event behind Action&lt;bool, int, string&gt;, whose stack check sits
	/// further down.
	/// </summary>
	public class System_Action_bool_int_string_Event : VoidEvent<bool, int, string>
	{
		public System_Action_bool_int_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_double_Event : VoidEvent<double>
	{
		public System_Action_double_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_double_int_Event : VoidEvent<double, int>
	{
		public System_Action_double_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_float_float_Event : VoidEvent<float, float>
	{
		public System_Action_float_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_int_UnityEngine_GameObject_Event : VoidEvent<int, UnityEngine.GameObject>
	{
		public System_Action_int_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_int_UnityEngine_Object_Event : VoidEvent<int, UnityEngine.Object>
	{
		public System_Action_int_UnityEngine_Object_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_int_string_Event : VoidEvent<int, string>
	{
		public System_Action_int_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_string_bool_Event : VoidEvent<string, bool>
	{
		public System_Action_string_bool_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class System_Action_strings_Event : VoidEvent<string[]>
	{
		public System_Action_strings_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Comparison&lt;string&gt; becomes FuncEvent&lt;int, string, string&gt;: Lua gets two strings
	/// and returns an int, read back as the comparison result.
	/// </summary>
	public class System_Comparison_string_Event : FuncEvent<int, string, string>
	{
		public System_Comparison_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Predicate&lt;string&gt; becomes FuncEvent&lt;bool, string&gt;: Lua gets the string and
	/// returns the bool the predicate yields.
	/// </summary>
	public class System_Predicate_string_Event : FuncEvent<bool, string>
	{
		public System_Predicate_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Scene-manager style events: one Scene, a Scene with its LoadSceneMode, or two Scenes, in the
	/// order given.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event : VoidEvent<UnityEngine.SceneManagement.Scene>
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event : VoidEvent<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event : VoidEvent<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event : VoidEvent<UnityEngine.SpriteRenderer>
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_float_Event : VoidEvent<float>
	{
		public UnityEngine_Events_UnityAction_float_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_int_Event : VoidEvent<int>
	{
		public UnityEngine_Events_UnityAction_int_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class UnityEngine_Events_UnityAction_string_Event : VoidEvent<string>
	{
		public UnityEngine_Events_UnityAction_string_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The socket client's message event passes a LuaByteBuffer and an int.
	/// </summary>
	public class WebGLSocketNetClient_ReceiveMessageDelegate_Event : VoidEvent<LuaInterface.LuaByteBuffer, int>
	{
		public WebGLSocketNetClient_ReceiveMessageDelegate_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// The four WebGLTouch handler events share VoidEvent&lt;int, Vector2&gt;: an int and a
	/// position go to Lua.
	/// </summary>
	public class WebGLTouch_TouchCancelHandler_Event : VoidEvent<int, UnityEngine.Vector2>
	{
		public WebGLTouch_TouchCancelHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class WebGLTouch_TouchDownHandler_Event : VoidEvent<int, UnityEngine.Vector2>
	{
		public WebGLTouch_TouchDownHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class WebGLTouch_TouchStartHandler_Event : VoidEvent<int, UnityEngine.Vector2>
	{
		public WebGLTouch_TouchStartHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	public class WebGLTouch_TouchUpHandler_Event : VoidEvent<int, UnityEngine.Vector2>
	{
		public WebGLTouch_TouchUpHandler_Event(LuaFunction func, LuaTable self = null) : base(func, self)
		{
		}
	}

	/// <summary>
	/// Makes a DOTween getter of RectOffset from a Lua function. With no function, the getter
	/// returns default, which is null for RectOffset, so the caller gets a callable delegate rather
	/// than null.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		// flag false builds the event without self, leaving it null, and binds Call. The else
		// branch keeps self and binds CallWithSelf.
		if (!flag)
		{
			FuncEvent<UnityEngine.RectOffset> target = new FuncEvent<UnityEngine.RectOffset>(func);
			DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> d = target.Call;
			// Records on the LuaDelegate which method, Call or CallWithSelf, the delegate is bound
			// to.
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<UnityEngine.RectOffset> target = new FuncEvent<UnityEngine.RectOffset>(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// True when the Lua value at stack position pos can be taken as this delegate type, as
	/// TypeChecker decides. Add hands it to TypeTraits.
	/// </summary>
	bool Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), L, pos);
	}

	/// <summary>
	/// Pushes a C# delegate of this type onto the Lua stack. Add hands it to StackTraits.
	/// </summary>
	void Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The setter partner of the getter above. With no function, it returns a delegate that does
	/// nothing, so tweens that write through it change nothing.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.RectOffset> target = new VoidEvent<UnityEngine.RectOffset>(func);
			DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.RectOffset> target = new VoidEvent<UnityEngine.RectOffset>(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), L, pos);
	}

	void Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// EaseFunction takes four floats and returns the eased float. With no Lua function the
	/// fallback returns 0f for every input, which would hold a tween at its eased start.
	/// </summary>
	public DG.Tweening.EaseFunction DG_Tweening_EaseFunction(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<float, float, float, float, float> target = new FuncEvent<float, float, float, float, float>(func);
			DG.Tweening.EaseFunction d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<float, float, float, float, float> target = new FuncEvent<float, float, float, float, float>(func, self);
			DG.Tweening.EaseFunction d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_DG_Tweening_EaseFunction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.EaseFunction), L, pos);
	}

	void Push_DG_Tweening_EaseFunction(IntPtr L, DG.Tweening.EaseFunction o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// DOTween's plain TweenCallback has no arguments, so it binds the non-generic VoidEvent. A
	/// null function gives a no-op callback.
	/// </summary>
	public DG.Tweening.TweenCallback DG_Tweening_TweenCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent target = new VoidEvent(func);
			DG.Tweening.TweenCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent target = new VoidEvent(func, self);
			DG.Tweening.TweenCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_DG_Tweening_TweenCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback), L, pos);
	}

	void Push_DG_Tweening_TweenCallback(IntPtr L, DG.Tweening.TweenCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TweenCallback&lt;int&gt; passes its int to Lua. With flag true, Lua receives (self, n).
	/// </summary>
	public DG.Tweening.TweenCallback<int> DG_Tweening_TweenCallback_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int> target = new VoidEvent<int>(func);
			DG.Tweening.TweenCallback<int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int> target = new VoidEvent<int>(func, self);
			DG.Tweening.TweenCallback<int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_DG_Tweening_TweenCallback_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback<int>), L, pos);
	}

	void Push_DG_Tweening_TweenCallback_int(IntPtr L, DG.Tweening.TweenCallback<int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// EnhancedScroller's visibility callback passes the cell view whose visibility changed. The
	/// will-recycle maker below has the same shape but a different delegate type.
	/// </summary>
	public EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func);
			EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func, self);
			EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate(IntPtr L, EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The same VoidEvent&lt;EnhancedScrollerCellView&gt; as the visibility maker. Only the
	/// delegate type bound to Call differs, which is why each type needs its own maker.
	/// </summary>
	public EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func);
			EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func, self);
			EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate(IntPtr L, EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The scrolled callback gives Lua the scroller, a Vector2 and a float, in that order.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, UnityEngine.Vector2, float> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, UnityEngine.Vector2, float>(func);
			EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, UnityEngine.Vector2, float> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, UnityEngine.Vector2, float>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Scroller plus a bool. The tweening-changed maker below uses exactly this shape for another
	/// delegate type.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate EnhancedUI_EnhancedScroller_ScrollerScrollingChangedDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool>(func);
			EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerScrollingChangedDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerScrollingChangedDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Scrolling end passes only the scroller.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate EnhancedUI_EnhancedScroller_ScrollerScrollingEndDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller>(func);
			EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerScrollingEndDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerScrollingEndDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerScrollingEndDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Snap-jump-to-center passes the scroller and an int.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate EnhancedUI_EnhancedScroller_ScrollerSnapJumpToCenterDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int>(func);
			EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerSnapJumpToCenterDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerSnapJumpToCenterDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerSnapJumpToCenterDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The snapped callback gives Lua four values: the scroller, two ints and the cell view. With
	/// flag true, Lua receives five, self first.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int, int, EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int, int, EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func);
			EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int, int, EnhancedUI.EnhancedScroller.EnhancedScrollerCellView> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, int, int, EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Same target shape as the scrolling-changed maker: scroller then bool.
	/// </summary>
	public EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate EnhancedUI_EnhancedScroller_ScrollerTweeningChangedDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool>(func);
			EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool> target = new VoidEvent<EnhancedUI.EnhancedScroller.EnhancedScroller, bool>(func, self);
			EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_EnhancedUI_EnhancedScroller_ScrollerTweeningChangedDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate), L, pos);
	}

	void Push_EnhancedUI_EnhancedScroller_ScrollerTweeningChangedDelegate(IntPtr L, EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Each EasyTouch maker from here to TouchUp wraps a Gesture handler. RegisterUnlisted names
	/// this one, and the DoubleTap, SimpleTap and Touch makers below, in its Add calls.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// DoubleTap handler: Lua receives the Gesture, with self before it when flag is true.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// SimpleTap handler: the same Gesture event type, bound to a different EasyTouch delegate.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TouchCancel handler, registered at RegisterUnlisted's TouchCancel line.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TouchDown handler, one Gesture argument.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TouchStart handler, one Gesture argument.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TouchUp handler, the last of the EasyTouch makers in this file.
	/// </summary>
	public HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func);
			HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<HedgehogTeam.EasyTouch.Gesture> target = new VoidEvent<HedgehogTeam.EasyTouch.Gesture>(func, self);
			HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler), L, pos);
	}

	void Push_HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler(IntPtr L, HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// ListViewCell.RefreshCell gives Lua the cell and an int.
	/// </summary>
	public ListViewCell.RefreshCell ListViewCell_RefreshCell(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<ListViewCell, int> target = new VoidEvent<ListViewCell, int>(func);
			ListViewCell.RefreshCell d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<ListViewCell, int> target = new VoidEvent<ListViewCell, int>(func, self);
			ListViewCell.RefreshCell d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewCell_RefreshCell(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewCell.RefreshCell), L, pos);
	}

	void Push_ListViewCell_RefreshCell(IntPtr L, ListViewCell.RefreshCell o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The only maker returning a cell view: Lua gets the scroller and two ints and returns an
	/// EnhancedScrollerCellView. Without a function, every call returns null.
	/// </summary>
	public ListViewDelegate.CellViewDelegate ListViewDelegate_CellViewDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, EnhancedUI.EnhancedScroller.EnhancedScroller, int, int> target = new FuncEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, EnhancedUI.EnhancedScroller.EnhancedScroller, int, int>(func);
			ListViewDelegate.CellViewDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, EnhancedUI.EnhancedScroller.EnhancedScroller, int, int> target = new FuncEvent<EnhancedUI.EnhancedScroller.EnhancedScrollerCellView, EnhancedUI.EnhancedScroller.EnhancedScroller, int, int>(func, self);
			ListViewDelegate.CellViewDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewDelegate_CellViewDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewDelegate.CellViewDelegate), L, pos);
	}

	void Push_ListViewDelegate_CellViewDelegate(IntPtr L, ListViewDelegate.CellViewDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Returns a float for an int. The null-function fallback returns 0f for every index.
	/// </summary>
	public ListViewDelegate.CellViewSizeDelegate ListViewDelegate_CellViewSizeDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func);
			ListViewDelegate.CellViewSizeDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func, self);
			ListViewDelegate.CellViewSizeDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewDelegate_CellViewSizeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewDelegate.CellViewSizeDelegate), L, pos);
	}

	void Push_ListViewDelegate_CellViewSizeDelegate(IntPtr L, ListViewDelegate.CellViewSizeDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// No arguments, int result. With no function the delegate reports 0.
	/// </summary>
	public ListViewDelegate.NumberOfCellsDelegate ListViewDelegate_NumberOfCellsDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int> target = new FuncEvent<int>(func);
			ListViewDelegate.NumberOfCellsDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int> target = new FuncEvent<int>(func, self);
			ListViewDelegate.NumberOfCellsDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewDelegate_NumberOfCellsDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewDelegate.NumberOfCellsDelegate), L, pos);
	}

	void Push_ListViewDelegate_NumberOfCellsDelegate(IntPtr L, ListViewDelegate.NumberOfCellsDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// ListViewSimpleDelegate's refresh uses the same cell-and-int event as
	/// ListViewCell.RefreshCell.
	/// </summary>
	public ListViewSimpleDelegate.CellRefreshDelegate ListViewSimpleDelegate_CellRefreshDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<ListViewCell, int> target = new VoidEvent<ListViewCell, int>(func);
			ListViewSimpleDelegate.CellRefreshDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<ListViewCell, int> target = new VoidEvent<ListViewCell, int>(func, self);
			ListViewSimpleDelegate.CellRefreshDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewSimpleDelegate_CellRefreshDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewSimpleDelegate.CellRefreshDelegate), L, pos);
	}

	void Push_ListViewSimpleDelegate_CellRefreshDelegate(IntPtr L, ListViewSimpleDelegate.CellRefreshDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Float for an int, falling back to 0f, the same as ListViewDelegate's size maker.
	/// </summary>
	public ListViewSimpleDelegate.CellSizeDelegate ListViewSimpleDelegate_CellSizeDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func);
			ListViewSimpleDelegate.CellSizeDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func, self);
			ListViewSimpleDelegate.CellSizeDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewSimpleDelegate_CellSizeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewSimpleDelegate.CellSizeDelegate), L, pos);
	}

	void Push_ListViewSimpleDelegate_CellSizeDelegate(IntPtr L, ListViewSimpleDelegate.CellSizeDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// An int count with no arguments, falling back to 0.
	/// </summary>
	public ListViewSimpleDelegate.NumberOfCellsDelegate ListViewSimpleDelegate_NumberOfCellsDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int> target = new FuncEvent<int>(func);
			ListViewSimpleDelegate.NumberOfCellsDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int> target = new FuncEvent<int>(func, self);
			ListViewSimpleDelegate.NumberOfCellsDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_ListViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ListViewSimpleDelegate.NumberOfCellsDelegate), L, pos);
	}

	void Push_ListViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L, ListViewSimpleDelegate.NumberOfCellsDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Nirvana's cell count, an int from Lua, 0 when no function is given.
	/// </summary>
	public Nirvana.ListView.CellCountDelegate Nirvana_ListView_CellCountDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int> target = new FuncEvent<int>(func);
			Nirvana.ListView.CellCountDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int> target = new FuncEvent<int>(func, self);
			Nirvana.ListView.CellCountDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_Nirvana_ListView_CellCountDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Nirvana.ListView.CellCountDelegate), L, pos);
	}

	void Push_Nirvana_ListView_CellCountDelegate(IntPtr L, Nirvana.ListView.CellCountDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Lua gets an int and returns the GameObject. The fallback returns null for every index.
	/// </summary>
	public Nirvana.ListView.GetCellDelegate Nirvana_ListView_GetCellDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<UnityEngine.GameObject, int> target = new FuncEvent<UnityEngine.GameObject, int>(func);
			Nirvana.ListView.GetCellDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<UnityEngine.GameObject, int> target = new FuncEvent<UnityEngine.GameObject, int>(func, self);
			Nirvana.ListView.GetCellDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_Nirvana_ListView_GetCellDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Nirvana.ListView.GetCellDelegate), L, pos);
	}

	void Push_Nirvana_ListView_GetCellDelegate(IntPtr L, Nirvana.ListView.GetCellDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// A float for an int, 0f without a function.
	/// </summary>
	public Nirvana.ListView.GetCellSizeDelegate Nirvana_ListView_GetCellSizeDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func);
			Nirvana.ListView.GetCellSizeDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<float, int> target = new FuncEvent<float, int>(func, self);
			Nirvana.ListView.GetCellSizeDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_Nirvana_ListView_GetCellSizeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Nirvana.ListView.GetCellSizeDelegate), L, pos);
	}

	void Push_Nirvana_ListView_GetCellSizeDelegate(IntPtr L, Nirvana.ListView.GetCellSizeDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Recycling passes the int first and the GameObject second, the reverse of the order in
	/// Action&lt;GameObject, int&gt; below.
	/// </summary>
	public Nirvana.ListView.RecycleCellDelegate Nirvana_ListView_RecycleCellDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func);
			Nirvana.ListView.RecycleCellDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func, self);
			Nirvana.ListView.RecycleCellDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_Nirvana_ListView_RecycleCellDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Nirvana.ListView.RecycleCellDelegate), L, pos);
	}

	void Push_Nirvana_ListView_RecycleCellDelegate(IntPtr L, Nirvana.ListView.RecycleCellDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Hands the toggle's PointerEventData to Lua.
	/// </summary>
	public Nirvana.ToggleClickHandler.PointerEventDelegate Nirvana_ToggleClickHandler_PointerEventDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.EventSystems.PointerEventData> target = new VoidEvent<UnityEngine.EventSystems.PointerEventData>(func);
			Nirvana.ToggleClickHandler.PointerEventDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.EventSystems.PointerEventData> target = new VoidEvent<UnityEngine.EventSystems.PointerEventData>(func, self);
			Nirvana.ToggleClickHandler.PointerEventDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_Nirvana_ToggleClickHandler_PointerEventDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Nirvana.ToggleClickHandler.PointerEventDelegate), L, pos);
	}

	void Push_Nirvana_ToggleClickHandler_PointerEventDelegate(IntPtr L, Nirvana.ToggleClickHandler.PointerEventDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The recycle, refresh and count makers for PageViewSimpleDelegate repeat the
	/// int-then-GameObject and int-count shapes used for Nirvana's list view.
	/// </summary>
	public PageViewSimpleDelegate.CellRecycleDelegate PageViewSimpleDelegate_CellRecycleDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func);
			PageViewSimpleDelegate.CellRecycleDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func, self);
			PageViewSimpleDelegate.CellRecycleDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_PageViewSimpleDelegate_CellRecycleDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(PageViewSimpleDelegate.CellRecycleDelegate), L, pos);
	}

	void Push_PageViewSimpleDelegate_CellRecycleDelegate(IntPtr L, PageViewSimpleDelegate.CellRecycleDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Refresh passes an int and a GameObject.
	/// </summary>
	public PageViewSimpleDelegate.CellRefreshDelegate PageViewSimpleDelegate_CellRefreshDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func);
			PageViewSimpleDelegate.CellRefreshDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int, UnityEngine.GameObject> target = new VoidEvent<int, UnityEngine.GameObject>(func, self);
			PageViewSimpleDelegate.CellRefreshDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_PageViewSimpleDelegate_CellRefreshDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(PageViewSimpleDelegate.CellRefreshDelegate), L, pos);
	}

	void Push_PageViewSimpleDelegate_CellRefreshDelegate(IntPtr L, PageViewSimpleDelegate.CellRefreshDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// An int count, 0 when no Lua function is given.
	/// </summary>
	public PageViewSimpleDelegate.NumberOfCellsDelegate PageViewSimpleDelegate_NumberOfCellsDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int> target = new FuncEvent<int>(func);
			PageViewSimpleDelegate.NumberOfCellsDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int> target = new FuncEvent<int>(func, self);
			PageViewSimpleDelegate.NumberOfCellsDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_PageViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(PageViewSimpleDelegate.NumberOfCellsDelegate), L, pos);
	}

	void Push_PageViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L, PageViewSimpleDelegate.NumberOfCellsDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The plain System.Action maker. Like TweenCallback it binds VoidEvent, and a null function
	/// gives a no-op action.
	/// </summary>
	public System.Action System_Action(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent target = new VoidEvent(func);
			System.Action d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent target = new VoidEvent(func, self);
			System.Action d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action), L, pos);
	}

	void Push_System_Action(IntPtr L, System.Action o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Passes the finished AsyncOperation to Lua.
	/// </summary>
	public System.Action<UnityEngine.AsyncOperation> System_Action_UnityEngine_AsyncOperation(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.AsyncOperation> target = new VoidEvent<UnityEngine.AsyncOperation>(func);
			System.Action<UnityEngine.AsyncOperation> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.AsyncOperation> target = new VoidEvent<UnityEngine.AsyncOperation>(func, self);
			System.Action<UnityEngine.AsyncOperation> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_AsyncOperation(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AsyncOperation>), L, pos);
	}

	void Push_System_Action_UnityEngine_AsyncOperation(IntPtr L, System.Action<UnityEngine.AsyncOperation> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;Canvas&gt;, one Canvas argument.
	/// </summary>
	public System.Action<UnityEngine.Canvas> System_Action_UnityEngine_Canvas(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.Canvas> target = new VoidEvent<UnityEngine.Canvas>(func);
			System.Action<UnityEngine.Canvas> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.Canvas> target = new VoidEvent<UnityEngine.Canvas>(func, self);
			System.Action<UnityEngine.Canvas> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_Canvas(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Canvas>), L, pos);
	}

	void Push_System_Action_UnityEngine_Canvas(IntPtr L, System.Action<UnityEngine.Canvas> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// GameObject first, then int. Lua receives them in that order.
	/// </summary>
	public System.Action<UnityEngine.GameObject,int> System_Action_UnityEngine_GameObject_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.GameObject, int> target = new VoidEvent<UnityEngine.GameObject, int>(func);
			System.Action<UnityEngine.GameObject,int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.GameObject, int> target = new VoidEvent<UnityEngine.GameObject, int>(func, self);
			System.Action<UnityEngine.GameObject,int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject,int>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_int(IntPtr L, System.Action<UnityEngine.GameObject,int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Passes a PhysicsScene and a NativeArray of ModifiableContactPair to Lua as they are.
	/// </summary>
	public System.Action<UnityEngine.PhysicsScene,Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> System_Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> target = new VoidEvent<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>>(func);
			System.Action<UnityEngine.PhysicsScene,Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> target = new VoidEvent<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>>(func, self);
			System.Action<UnityEngine.PhysicsScene,Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.PhysicsScene,Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>>), L, pos);
	}

	void Push_System_Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair(IntPtr L, System.Action<UnityEngine.PhysicsScene,Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The PlayableDirector action, registered through RegisterUnlisted rather than Register.
	/// </summary>
	public System.Action<UnityEngine.Playables.PlayableDirector> System_Action_UnityEngine_Playables_PlayableDirector(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.Playables.PlayableDirector> target = new VoidEvent<UnityEngine.Playables.PlayableDirector>(func);
			System.Action<UnityEngine.Playables.PlayableDirector> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.Playables.PlayableDirector> target = new VoidEvent<UnityEngine.Playables.PlayableDirector>(func, self);
			System.Action<UnityEngine.Playables.PlayableDirector> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_Playables_PlayableDirector(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Playables.PlayableDirector>), L, pos);
	}

	void Push_System_Action_UnityEngine_Playables_PlayableDirector(IntPtr L, System.Action<UnityEngine.Playables.PlayableDirector> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Passes a UI Text to Lua.
	/// </summary>
	public System.Action<UnityEngine.UI.Text> System_Action_UnityEngine_UI_Text(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.UI.Text> target = new VoidEvent<UnityEngine.UI.Text>(func);
			System.Action<UnityEngine.UI.Text> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.UI.Text> target = new VoidEvent<UnityEngine.UI.Text>(func, self);
			System.Action<UnityEngine.UI.Text> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_UnityEngine_UI_Text(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.UI.Text>), L, pos);
	}

	void Push_System_Action_UnityEngine_UI_Text(IntPtr L, System.Action<UnityEngine.UI.Text> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The stack check and push for Action&lt;bool, int, string&gt;. They pair with the
	/// System_Action_bool_int_string_Event class above.
	/// </summary>
	bool Check_System_Action_bool_int_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<bool,int,string>), L, pos);
	}

	void Push_System_Action_bool_int_string(IntPtr L, System.Action<bool,int,string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// A bool and a string, in that order.
	/// </summary>
	public System.Action<bool,string> System_Action_bool_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<bool, string> target = new VoidEvent<bool, string>(func);
			System.Action<bool,string> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<bool, string> target = new VoidEvent<bool, string>(func, self);
			System.Action<bool,string> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_bool_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<bool,string>), L, pos);
	}

	void Push_System_Action_bool_string(IntPtr L, System.Action<bool,string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// A bool and two strings. With flag true, Lua sees four values.
	/// </summary>
	public System.Action<bool,string,string> System_Action_bool_string_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<bool, string, string> target = new VoidEvent<bool, string, string>(func);
			System.Action<bool,string,string> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<bool, string, string> target = new VoidEvent<bool, string, string>(func, self);
			System.Action<bool,string,string> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_bool_string_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<bool,string,string>), L, pos);
	}

	void Push_System_Action_bool_string_string(IntPtr L, System.Action<bool,string,string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;float&gt;, one float.
	/// </summary>
	public System.Action<float> System_Action_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<float> target = new VoidEvent<float>(func);
			System.Action<float> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<float> target = new VoidEvent<float>(func, self);
			System.Action<float> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<float>), L, pos);
	}

	void Push_System_Action_float(IntPtr L, System.Action<float> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;int&gt;, one int.
	/// </summary>
	public System.Action<int> System_Action_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int> target = new VoidEvent<int>(func);
			System.Action<int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int> target = new VoidEvent<int>(func, self);
			System.Action<int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<int>), L, pos);
	}

	void Push_System_Action_int(IntPtr L, System.Action<int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// An int and two floats.
	/// </summary>
	public System.Action<int,float,float> System_Action_int_float_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int, float, float> target = new VoidEvent<int, float, float>(func);
			System.Action<int,float,float> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int, float, float> target = new VoidEvent<int, float, float>(func, self);
			System.Action<int,float,float> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_int_float_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<int,float,float>), L, pos);
	}

	void Push_System_Action_int_float_float(IntPtr L, System.Action<int,float,float> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;string&gt;, one string.
	/// </summary>
	public System.Action<string> System_Action_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<string> target = new VoidEvent<string>(func);
			System.Action<string> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<string> target = new VoidEvent<string>(func, self);
			System.Action<string> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<string>), L, pos);
	}

	void Push_System_Action_string(IntPtr L, System.Action<string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Passes a string and an AnimatorStateInfo.
	/// </summary>
	public System.Action<string,UnityEngine.AnimatorStateInfo> System_Action_string_UnityEngine_AnimatorStateInfo(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<string, UnityEngine.AnimatorStateInfo> target = new VoidEvent<string, UnityEngine.AnimatorStateInfo>(func);
			System.Action<string,UnityEngine.AnimatorStateInfo> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<string, UnityEngine.AnimatorStateInfo> target = new VoidEvent<string, UnityEngine.AnimatorStateInfo>(func, self);
			System.Action<string,UnityEngine.AnimatorStateInfo> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_string_UnityEngine_AnimatorStateInfo(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<string,UnityEngine.AnimatorStateInfo>), L, pos);
	}

	void Push_System_Action_string_UnityEngine_AnimatorStateInfo(IntPtr L, System.Action<string,UnityEngine.AnimatorStateInfo> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Two strings, in the order given.
	/// </summary>
	public System.Action<string,string> System_Action_string_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<string, string> target = new VoidEvent<string, string>(func);
			System.Action<string,string> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<string, string> target = new VoidEvent<string, string>(func, self);
			System.Action<string,string> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_string_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<string,string>), L, pos);
	}

	void Push_System_Action_string_string(IntPtr L, System.Action<string,string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Comparison&lt;int&gt; as FuncEvent&lt;int, int, int&gt;. Lua returning a negative, zero or
	/// positive number orders x before, with or after y. Without a function every pair compares as
	/// 0, equal.
	/// </summary>
	public System.Comparison<int> System_Comparison_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int, int, int> target = new FuncEvent<int, int, int>(func);
			System.Comparison<int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int, int, int> target = new FuncEvent<int, int, int>(func, self);
			System.Comparison<int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Comparison_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<int>), L, pos);
	}

	void Push_System_Comparison_int(IntPtr L, System.Comparison<int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;bool&gt; reads Lua's result back as bool. Without a function the delegate returns
	/// false.
	/// </summary>
	public System.Func<bool> System_Func_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<bool> target = new FuncEvent<bool>(func);
			System.Func<bool> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<bool> target = new FuncEvent<bool>(func, self);
			System.Func<bool> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Func_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<bool>), L, pos);
	}

	void Push_System_Func_bool(IntPtr L, System.Func<bool> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;float, bool&gt; as FuncEvent&lt;bool, float&gt;, the result type moved to the front.
	/// The fallback returns false.
	/// </summary>
	public System.Func<float,bool> System_Func_float_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<bool, float> target = new FuncEvent<bool, float>(func);
			System.Func<float,bool> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<bool, float> target = new FuncEvent<bool, float>(func, self);
			System.Func<float,bool> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Func_float_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<float,bool>), L, pos);
	}

	void Push_System_Func_float_bool(IntPtr L, System.Func<float,bool> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;int, int&gt;: Lua gets the int and its result is read back as int. With no function
	/// every input maps to 0.
	/// </summary>
	public System.Func<int,int> System_Func_int_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<int, int> target = new FuncEvent<int, int>(func);
			System.Func<int,int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<int, int> target = new FuncEvent<int, int>(func, self);
			System.Func<int,int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Func_int_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<int,int>), L, pos);
	}

	void Push_System_Func_int_int(IntPtr L, System.Func<int,int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Predicate&lt;int&gt; as FuncEvent&lt;bool, int&gt;. With no function the predicate rejects
	/// every value.
	/// </summary>
	public System.Predicate<int> System_Predicate_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<bool, int> target = new FuncEvent<bool, int>(func);
			System.Predicate<int> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<bool, int> target = new FuncEvent<bool, int>(func, self);
			System.Predicate<int> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Predicate_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<int>), L, pos);
	}

	void Push_System_Predicate_int(IntPtr L, System.Predicate<int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// UIDrag's drop callback passes two GameObjects, in the order given.
	/// </summary>
	public UIDrag.DropCallBackAction UIDrag_DropCallBackAction(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.GameObject, UnityEngine.GameObject> target = new VoidEvent<UnityEngine.GameObject, UnityEngine.GameObject>(func);
			UIDrag.DropCallBackAction d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.GameObject, UnityEngine.GameObject> target = new VoidEvent<UnityEngine.GameObject, UnityEngine.GameObject>(func, self);
			UIDrag.DropCallBackAction d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UIDrag_DropCallBackAction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIDrag.DropCallBackAction), L, pos);
	}

	void Push_UIDrag_DropCallBackAction(IntPtr L, UIDrag.DropCallBackAction o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Unity's advertising-identifier callback passes a string, a bool and a string.
	/// </summary>
	public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<string, bool, string> target = new VoidEvent<string, bool, string>(func);
			UnityEngine.Application.AdvertisingIdentifierCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<string, bool, string> target = new VoidEvent<string, bool, string>(func, self);
			UnityEngine.Application.AdvertisingIdentifierCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L, pos);
	}

	void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Application.LogCallback gives Lua the message, the stack trace and the LogType.
	/// </summary>
	public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<string, string, UnityEngine.LogType> target = new VoidEvent<string, string, UnityEngine.LogType>(func);
			UnityEngine.Application.LogCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<string, string, UnityEngine.LogType> target = new VoidEvent<string, string, UnityEngine.LogType>(func, self);
			UnityEngine.Application.LogCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L, pos);
	}

	void Push_UnityEngine_Application_LogCallback(IntPtr L, UnityEngine.Application.LogCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// LowMemoryCallback has no arguments, so it binds the plain VoidEvent.
	/// </summary>
	public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent target = new VoidEvent(func);
			UnityEngine.Application.LowMemoryCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent target = new VoidEvent(func, self);
			UnityEngine.Application.LowMemoryCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L, pos);
	}

	void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, UnityEngine.Application.LowMemoryCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// PCMReaderCallback hands Lua the float array for the samples.
	/// </summary>
	public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<float[]> target = new VoidEvent<float[]>(func);
			UnityEngine.AudioClip.PCMReaderCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<float[]> target = new VoidEvent<float[]>(func, self);
			UnityEngine.AudioClip.PCMReaderCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L, pos);
	}

	void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// PCMSetPositionCallback hands Lua the new position as an int.
	/// </summary>
	public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<int> target = new VoidEvent<int>(func);
			UnityEngine.AudioClip.PCMSetPositionCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<int> target = new VoidEvent<int>(func, self);
			UnityEngine.AudioClip.PCMSetPositionCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L, pos);
	}

	void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Camera.CameraCallback passes the Camera.
	/// </summary>
	public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.Camera> target = new VoidEvent<UnityEngine.Camera>(func);
			UnityEngine.Camera.CameraCallback d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.Camera> target = new VoidEvent<UnityEngine.Camera>(func, self);
			UnityEngine.Camera.CameraCallback d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L, pos);
	}

	void Push_UnityEngine_Camera_CameraCallback(IntPtr L, UnityEngine.Camera.CameraCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// WillRenderCanvases takes no arguments. RegisterUnlisted registers this maker.
	/// </summary>
	public UnityEngine.Canvas.WillRenderCanvases UnityEngine_Canvas_WillRenderCanvases(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent target = new VoidEvent(func);
			UnityEngine.Canvas.WillRenderCanvases d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent target = new VoidEvent(func, self);
			UnityEngine.Canvas.WillRenderCanvases d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Canvas.WillRenderCanvases), L, pos);
	}

	void Push_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, UnityEngine.Canvas.WillRenderCanvases o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// UnityAction with no arguments, the type ButtonExtensions passes to onClick. A null Lua
	/// function gives a listener that does nothing.
	/// </summary>
	public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent target = new VoidEvent(func);
			UnityEngine.Events.UnityAction d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent target = new VoidEvent(func, self);
			UnityEngine.Events.UnityAction d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// UnityAction&lt;Vector2&gt;, one Vector2.
	/// </summary>
	public UnityEngine.Events.UnityAction<UnityEngine.Vector2> UnityEngine_Events_UnityAction_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.Vector2> target = new VoidEvent<UnityEngine.Vector2>(func);
			UnityEngine.Events.UnityAction<UnityEngine.Vector2> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.Vector2> target = new VoidEvent<UnityEngine.Vector2>(func, self);
			UnityEngine.Events.UnityAction<UnityEngine.Vector2> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.Vector2> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// UnityAction&lt;bool&gt;, one bool.
	/// </summary>
	public UnityEngine.Events.UnityAction<bool> UnityEngine_Events_UnityAction_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<bool> target = new VoidEvent<bool>(func);
			UnityEngine.Events.UnityAction<bool> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<bool> target = new VoidEvent<bool>(func, self);
			UnityEngine.Events.UnityAction<bool> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_Events_UnityAction_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<bool>), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction_bool(IntPtr L, UnityEngine.Events.UnityAction<bool> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// RectTransform.ReapplyDrivenProperties passes the RectTransform.
	/// </summary>
	public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { };
		}

		if (!flag)
		{
			VoidEvent<UnityEngine.RectTransform> target = new VoidEvent<UnityEngine.RectTransform>(func);
			UnityEngine.RectTransform.ReapplyDrivenProperties d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			VoidEvent<UnityEngine.RectTransform> target = new VoidEvent<UnityEngine.RectTransform>(func, self);
			UnityEngine.RectTransform.ReapplyDrivenProperties d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L, pos);
	}

	void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// OnValidateInput gives Lua the text, the insertion index and the typed char, and reads a char
	/// back. Without a function the result is default char '\0', which InputField treats as
	/// rejecting the character, so nothing can be typed.
	/// </summary>
	public UnityEngine.UI.InputField.OnValidateInput UnityEngine_UI_InputField_OnValidateInput(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate { return default; };
		}

		if (!flag)
		{
			FuncEvent<char, string, int, char> target = new FuncEvent<char, string, int, char>(func);
			UnityEngine.UI.InputField.OnValidateInput d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			FuncEvent<char, string, int, char> target = new FuncEvent<char, string, int, char>(func, self);
			UnityEngine.UI.InputField.OnValidateInput d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.UI.InputField.OnValidateInput), L, pos);
	}

	void Push_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, UnityEngine.UI.InputField.OnValidateInput o)
	{
		ToLua.Push(L, o);
	}
}

