/*
 * Turns script functions into DOTween getter and setter delegates for long, ulong, string,
 * Vector2, Vector3, Vector4, Quaternion, Color and Rect, and gives each delegate type a matching
 * stack check and push. Every factory takes the same path: a null function yields an inert lambda;
 * otherwise a per-type wrapper object is built around the function, plus the self table when the
 * flag is true, and one of its two methods is bound as the delegate. The bound method's MethodInfo
 * is then written back onto the wrapper. No state is shared between calls, so each call builds a
 * fresh wrapper and a fresh delegate.
 */
using System;

public partial class DelegateFactory
{
	/// <summary>
	/// Only the flag picks the binding: self reaches the wrapper only when flag is true and is
	/// dropped otherwise, even when it is non-null.
	/// </summary>
	public DG.Tweening.Core.DOSetter<long> DG_Tweening_Core_DOSetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// A null function still returns a non-null setter with an empty body, so anything invoking
		// it runs without a null-delegate exception and the value is simply discarded.
		if (func == null)
		{
			return (long param0) =>
			{
			};
		}

		// With flag false the wrapper gets only the function and its Call method is bound; the
		// delegate's target is that wrapper, so the wrapper stays reachable for as long as the
		// delegate is held.
		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_long_Event target = new DG_Tweening_Core_DOSetter_long_Event(func);
			DG.Tweening.Core.DOSetter<long> result = target.Call;
			// Copies the MethodInfo of the method just bound, here Call, onto the wrapper; it is
			// read from the new delegate, so this line must come after the binding.
			target.method = result.Method;
			return result;
		}
		else
		{
			// With flag true the wrapper also keeps self, and CallWithSelf is bound in place of
			// Call, so the MethodInfo stored two lines below names CallWithSelf.
			DG_Tweening_Core_DOSetter_long_Event target = new DG_Tweening_Core_DOSetter_long_Event(func, self);
			DG.Tweening.Core.DOSetter<long> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	/// <summary>
	/// Asks TypeChecker whether the value at stack position pos fits the exact closed type
	/// DOSetter&lt;long&gt;; L and pos are passed through unchanged.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_long(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<long>), L, pos);
	}

	/// <summary>
	/// Forwards the delegate to ToLua.Push with no conversion or null check of its own.
	/// </summary>
	private void Push_DG_Tweening_Core_DOSetter_long(IntPtr L, DG.Tweening.Core.DOSetter<long> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Same rule as the long setter: the flag alone decides between the plain and the self-bound
	/// wrapper for a DOGetter&lt;ulong&gt;.
	/// </summary>
	public DG.Tweening.Core.DOGetter<ulong> DG_Tweening_Core_DOGetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// The fallback getter returns 0; the constant int literal converts implicitly to ulong
		// because it is non-negative, so a tween that reads its start value through it starts from
		// 0.
		if (func == null)
		{
			return () =>
			{
				return 0;
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_ulong_Event target = new DG_Tweening_Core_DOGetter_ulong_Event(func);
			// Each call makes a new wrapper, so two calls with the same function return delegates
			// with different targets; by delegate equality they compare unequal, and removing one
			// from an event will not remove the other.
			DG.Tweening.Core.DOGetter<ulong> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_ulong_Event target = new DG_Tweening_Core_DOGetter_ulong_Event(func, self);
			DG.Tweening.Core.DOGetter<ulong> result = target.CallWithSelf;
			// Records CallWithSelf's MethodInfo, mirroring the plain branch above it.
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_ulong(IntPtr L, int pos)
	{
		// The type check is exact: a DOGetter<long> or DOSetter<ulong> does not pass this test for
		// DOGetter<ulong>.
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<ulong>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_ulong(IntPtr L, DG.Tweening.Core.DOGetter<ulong> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;ulong&gt; following the same null, plain and self-bound paths as the
	/// other factories.
	/// </summary>
	public DG.Tweening.Core.DOSetter<ulong> DG_Tweening_Core_DOSetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// The empty body ignores param0, so values written by a tween are dropped when no function
		// was given.
		if (func == null)
		{
			return (ulong param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func);
			DG.Tweening.Core.DOSetter<ulong> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func, self);
			DG.Tweening.Core.DOSetter<ulong> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_ulong(IntPtr L, int pos)
	{
		// pos is handed straight to CheckDelegateType without adjustment.
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<ulong>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_ulong(IntPtr L, DG.Tweening.Core.DOSetter<ulong> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;string&gt;; its fallback is the only one in this class that returns a
	/// null reference instead of a value.
	/// </summary>
	public DG.Tweening.Core.DOGetter<string> DG_Tweening_Core_DOGetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Returns null when no function exists, so code reading this getter must cope with a
			// null string.
			return () =>
			{
				return null;
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_string_Event target = new DG_Tweening_Core_DOGetter_string_Event(func);
			// Binds Call on the plain wrapper; self is ignored on this path.
			DG.Tweening.Core.DOGetter<string> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_string_Event target = new DG_Tweening_Core_DOGetter_string_Event(func, self);
			DG.Tweening.Core.DOGetter<string> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_string(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<string>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_string(IntPtr L, DG.Tweening.Core.DOGetter<string> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;string&gt; by the same branching as the other setters.
	/// </summary>
	public DG.Tweening.Core.DOSetter<string> DG_Tweening_Core_DOSetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// The fallback accepts any string, null included, and does nothing with it.
		if (func == null)
		{
			return (string param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_string_Event target = new DG_Tweening_Core_DOSetter_string_Event(func);
			DG.Tweening.Core.DOSetter<string> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_string_Event target = new DG_Tweening_Core_DOSetter_string_Event(func, self);
			DG.Tweening.Core.DOSetter<string> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_string(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<string>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_string(IntPtr L, DG.Tweening.Core.DOSetter<string> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector2&gt;; value-type getters in this class fall back to the type's
	/// default struct.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector2> DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Vector2() is (0, 0), so a tween sampling this getter reads the origin.
			return () =>
			{
				return new UnityEngine.Vector2();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, int pos)
	{
		// Matches only DOGetter<Vector2>, not getters for Vector3 or Vector4.
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector2> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Vector2&gt;; the flag again picks Call or CallWithSelf.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector2> DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The Vector2 argument is copied in by value and then discarded.
			return (UnityEngine.Vector2 param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector2> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector3&gt;; the null, plain and self-bound paths are identical to the
	/// Vector2 version.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector3> DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Vector3() is (0, 0, 0) in every component.
			return () =>
			{
				return new UnityEngine.Vector3();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector3> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Vector3&gt;; a null function gives a setter that ignores every value.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector3> DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.Vector3 param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = target.Call;
			// Stores Call's MethodInfo on the plain wrapper after binding.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector3> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector4&gt; following the same shape as the other getters.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector4> DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Vector4() has x, y, z and w all zero.
			return () =>
			{
				return new UnityEngine.Vector4();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector4> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Vector4&gt;; self is only stored when flag is true.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector4> DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.Vector4 param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, int pos)
	{
		// Exact check against DOSetter<Vector4>.
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector4> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Quaternion&gt;; its fallback is the struct default rather than a named
	/// rotation.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Quaternion() has x, y, z and w all 0, which differs from Quaternion.identity,
			// whose w is 1.
			return () =>
			{
				return new UnityEngine.Quaternion();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Quaternion&gt; by the same flag rule.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The incoming rotation is discarded when no function exists.
			return (UnityEngine.Quaternion param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Color&gt;; a null function falls back to the default Color struct.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Color> DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Color() has r, g, b and a all 0, so the fallback color has zero alpha.
			return () =>
			{
				return new UnityEngine.Color();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Color> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Color> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Color> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Color&gt;; the flag chooses between the plain and self-bound wrapper.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Color> DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.Color param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Color> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			// The self-bound wrapper gets both the function and the table, and CallWithSelf
			// becomes the delegate's method.
			DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Color> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Color> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOGetter&lt;Rect&gt;; the last getter, with the same branching as the rest.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Rect> DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// new Rect() has x, y, width and height all 0.
			return () =>
			{
				return new UnityEngine.Rect();
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), L, pos);
	}

	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Rect> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a DOSetter&lt;Rect&gt;; like every factory here it never returns null.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Rect> DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.Rect param0) =>
			{
			};
		}

		if (flag == false)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = target.Call;
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = target.CallWithSelf;
			target.method = result.Method;
			return result;
		}
	}

	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, int pos)
	{
		// Exact check against DOSetter<Rect>, passing L and pos through.
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), L, pos);
	}

	/// <summary>
	/// Forwards a Rect setter delegate to ToLua.Push as is; this push and the check above form the
	/// last delegate pair of the class.
	/// </summary>
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Rect> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}
}
