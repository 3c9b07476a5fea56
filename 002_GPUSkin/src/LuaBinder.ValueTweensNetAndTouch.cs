/*
 * Turns a Lua function into a native delegate of one fixed type and returns that delegate to Lua
 * as its only result. Each method serves one delegate type: DOTween getter and setter pairs for
 * string, Vector2, Vector3, Vector4, Quaternion, Color, Rect and RectOffset, then BaseNetClient's
 * connect, disconnect and receive delegates, then EasyTouch touch and gesture handlers. Every
 * method has the same shape. It reads the argument count, checks the function at stack index 1,
 * optionally checks a table at index 2, builds the delegate through DelegateTraits and pushes it.
 * No state is shared between calls, and any exception is turned into a Lua error instead of
 * escaping into native code.
 */
using System;
using DG.Tweening.Core;
using LuaInterface;
using UnityEngine;


public static partial class LuaBinder
{
	/// <summary>
	/// Builds a DOGetter&lt;string&gt;, the DOTween delegate that takes no arguments and returns a
	/// value, from a Lua function. Lua calls it as (fn) or (fn, table). The MonoPInvokeCallback
	/// attribute lets this static method be handed to the native Lua runtime as a LuaCSFunction
	/// under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_string(System.IntPtr L)
	{
		try
		{
			// On entry the Lua stack holds only this call's arguments, so its top index is the
			// argument count. For example, f(fn) gives 1 and f(fn, tbl) gives 2.
			int count = LuaDLL.lua_gettop(L);

			// Only a count of exactly 1 selects the unbound form. Every other count, including 0
			// and 3 or more, falls to the bound branch.
			if (count == 1)
			{
				// The function must sit at index 1; a value of another type there fails the check
				// and ends in the catch block.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Create wraps the LuaFunction in a delegate of the exact generic type. It is held
				// as System.Delegate only so the one Push overload can carry it.
				System.Delegate obj = DelegateTraits<DOGetter<string>>.Create(func);
				// The pushed delegate is the value the script receives from this call.
				ToLua.Push(L, obj);
			}
			else
			{
				// With zero arguments this check fails first, because index 1 is empty.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Index 2 must hold a table, so f(fn, 5) fails here. Arguments past index 2 are
				// never read, so f(fn, t, x) behaves like f(fn, t).
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				// Passing the table makes DelegateTraits bind it together with the function in the
				// delegate it creates.
				System.Delegate obj = DelegateTraits<DOGetter<string>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			// The return value tells Lua how many results were pushed. Both branches push exactly
			// one, the delegate.
			return 1;
		}
		catch (Exception e)
		{
			// An exception must not unwind through the native Lua caller. toluaL_exception takes
			// it, and its return value goes straight back to the interpreter in place of a normal
			// result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter half for string: DOSetter&lt;string&gt; receives a value and returns nothing, so each
	/// value a tween sets is passed to the Lua function. DOTween.To takes a getter and a setter of
	/// the same T, and this method and the one above supply both for string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_string(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Branch choice works exactly as in the getter; only the generic type differs. Any
			// change to argument handling has to be repeated in every method here to keep them
			// consistent.
			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<string>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<string>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector2&gt; from a Lua function. The tween calls this delegate to read
	/// the current Vector2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Vector2(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Example: f(fn) has count 1 and yields an unbound getter; f(fn, obj) has count 2 and
			// checks obj as a table before binding it.
			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector2>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector2>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter half for Vector2: the delegate takes a Vector2 and returns nothing, and together with
	/// the getter above it forms the DOTween.To pair for that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Vector2(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector2>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector2>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector3&gt; from a Lua function, with the same (fn) or (fn, table)
	/// contract as the other getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Vector3(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector3>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				// As in every bound branch, the function check at index 1 runs before the table
				// check. A call with a non-function first argument therefore reports the function
				// error even when index 2 is also wrong.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector3>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;Vector3&gt;: the delegate takes a Vector3 and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Vector3(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector3>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector3>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Vector4&gt;; argument handling is identical to the Vector3 getter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Vector4(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector4>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Vector4>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;Vector4&gt;. It pairs with the getter above when both are passed to
	/// DOTween.To for a Vector4 tween.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Vector4(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector4>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Vector4>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Quaternion&gt; from a Lua function, returned to the script as its
	/// single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Quaternion>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Quaternion>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;Quaternion&gt;, the receiving half of a rotation-valued getter and
	/// setter pair.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Quaternion>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				// A script that calls f(fn, nil) has count 2, so it lands here, and nil at index 2
				// fails the table check.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Quaternion>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Color&gt;; the same one-or-two argument contract applies.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Color(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Color>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Color>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;Color&gt;; the delegate takes a Color and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Color(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Color>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Color>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;Rect&gt; from a Lua function, optionally bound to a table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_Rect(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Rect>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.Rect>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;Rect&gt;, the setter half of the Rect pair.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_Rect(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Rect>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.Rect>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOGetter&lt;RectOffset&gt;. Unlike the other DOTween types here, RectOffset is a
	/// Unity class rather than a struct; the bridge code treats it the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.RectOffset>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOGetter<UnityEngine.RectOffset>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a DOSetter&lt;RectOffset&gt;, completing the last getter and setter pair in this
	/// group.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.RectOffset>>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<DOSetter<UnityEngine.RectOffset>>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a BaseNetClient.ReceiveDelegate from a Lua function, with the same (fn) or (fn,
	/// table) contract as the tween delegates. This makes the delegate returned to the script an
	/// instance of that nested delegate type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SrpEngine_WebGL_BaseNetClient_ReceiveDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ReceiveDelegate>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				// Binding a table here works exactly as for the tween delegates. The table at
				// index 2 goes into the delegate together with the function.
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ReceiveDelegate>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a BaseNetClient.DisconnectDelegate; argument checks and error handling match the
	/// receive delegate above.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SrpEngine_WebGL_BaseNetClient_DisconnectDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.DisconnectDelegate>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.DisconnectDelegate>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a BaseNetClient.ConnectDelegate, the last of the three net client delegate types
	/// handled here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SrpEngine_WebGL_BaseNetClient_ConnectDelegate(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ConnectDelegate>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ConnectDelegate>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.TouchCancelHandler from a Lua function. Like every method here, it only
	/// creates and returns the delegate; it never subscribes it to anything.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				// Example: f(fn, t) with t a table gives count 2, passes both checks and pushes a
				// handler bound to fn and t.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.Cancel2FingersHandler; same argument contract as the touch cancel
	/// handler.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.TouchStartHandler from a Lua function, optionally bound to a table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.TouchDownHandler; a count other than 1 always requires a table at index
	/// 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.TouchUpHandler, returning it as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.SimpleTapHandler from a Lua function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.DoubleTapHandler; errors from either argument check are reported to Lua
	/// through the catch block.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.LongTapStartHandler from a Lua function, optionally bound to a table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.LongTapHandler with the same one-or-two argument contract.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.LongTapEndHandler from a Lua function.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds an EasyTouch.DragStartHandler, the last delegate type in this class. It follows the
	/// same contract: (fn) gives an unbound delegate, (fn, table) gives a bound one, and any failed
	/// check becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler>.Create(func);
				ToLua.Push(L, obj);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				System.Delegate obj = DelegateTraits<HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler>.Create(func, self);
				ToLua.Push(L, obj);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
