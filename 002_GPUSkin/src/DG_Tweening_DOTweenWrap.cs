/*
 * Exposes the static API of DG.Tweening.DOTween to Lua as a class table built through
 * LuaInterface. Register runs once against a LuaState and binds each Lua name to a static callback
 * in this class, plus a read-only Version field and a read-write timeScale field. At call time
 * each callback reads its arguments from the Lua stack, picks a DOTween overload by argument count
 * and, where needed, by argument types, calls it, and pushes any result back. The integer each
 * callback returns is the number of values it pushed. A managed exception is caught and handed to
 * toluaL_exception instead of escaping the callback.
 */
using System;

public class DG_Tweening_DOTweenWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because they
	/// attach to the class that BeginClass opened. The Lua-side name is the string, and it does not
	/// have to match the C# callback name. Passing null as the base-class argument to BeginClass
	/// and as the setter to RegVar means no extra base is registered and the field gets no setter.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.DOTween), typeof(System.Object), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("Clear", new LuaInterface.LuaCSFunction(Clear));
		L.RegFunction("To", new LuaInterface.LuaCSFunction(To));
		L.RegFunction("ToAlpha", new LuaInterface.LuaCSFunction(ToAlpha));
		L.RegFunction("Sequence", new LuaInterface.LuaCSFunction(Sequence));
		L.RegFunction("Complete", new LuaInterface.LuaCSFunction(Complete));
		L.RegFunction("Goto", new LuaInterface.LuaCSFunction(Goto));
		L.RegFunction("Kill", new LuaInterface.LuaCSFunction(Kill));
		L.RegFunction("Pause", new LuaInterface.LuaCSFunction(Pause));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.RegFunction("PlayBackwards", new LuaInterface.LuaCSFunction(PlayBackwards));
		L.RegFunction("PlayForward", new LuaInterface.LuaCSFunction(PlayForward));
		L.RegFunction("Restart", new LuaInterface.LuaCSFunction(Restart));
		L.RegFunction("Rewind", new LuaInterface.LuaCSFunction(Rewind));
		// Version gets a getter and a null setter, so Lua can read it but has no callback to write
		// it.
		L.RegVar("Version", new LuaInterface.LuaCSFunction(get_Version), null);
		// timeScale is registered with both a getter and a setter, so reads and assignments from
		// Lua both reach DOTween.timeScale.
		L.RegVar("timeScale", new LuaInterface.LuaCSFunction(get_timeScale), new LuaInterface.LuaCSFunction(set_timeScale));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a LuaCSFunction callback so native Lua code can
	/// invoke it. Every callback below carries it for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// The try/catch turns any managed exception into a Lua error through toluaL_exception,
		// whose return value becomes the callback's result.
		try
		{
			// lua_gettop gives the number of arguments Lua passed, which alone selects the Init
			// overload. For example, DOTween.Init(true, false) gives a count of 2 and reaches the
			// two-argument branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				var o = DG.Tweening.DOTween.Init();
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 1)
			{
				// With one argument only the first nullable Boolean is supplied, and Init's
				// remaining parameters take their C# defaults.
				var arg0 = (System.Nullable<System.Boolean>)LuaInterface.ToLua.CheckNullable<System.Boolean>(L, 1);
				var o = DG.Tweening.DOTween.Init(arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = (System.Nullable<System.Boolean>)LuaInterface.ToLua.CheckNullable<System.Boolean>(L, 1);
				var arg1 = (System.Nullable<System.Boolean>)LuaInterface.ToLua.CheckNullable<System.Boolean>(L, 2);
				var o = DG.Tweening.DOTween.Init(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				var arg0 = (System.Nullable<System.Boolean>)LuaInterface.ToLua.CheckNullable<System.Boolean>(L, 1);
				var arg1 = (System.Nullable<System.Boolean>)LuaInterface.ToLua.CheckNullable<System.Boolean>(L, 2);
				// The third argument is read as a nullable LogBehaviour enum. It is the only
				// non-Boolean parameter in the Init branches.
				var arg2 = (System.Nullable<DG.Tweening.LogBehaviour>)LuaInterface.ToLua.CheckNullable<DG.Tweening.LogBehaviour>(L, 3);
				var o = DG.Tweening.DOTween.Init(arg0, arg1, arg2);
				// The value Init returns is pushed as a generic object, so Lua receives one
				// result.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// Any count above three reaches this branch and raises a Lua error naming the
				// method, without calling Init.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Init");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// Clear pushes nothing, so every branch returns 0 results to Lua.
				DG.Tweening.DOTween.Clear();
				return 0;
			}
			else if (count == 1)
			{
				// luaL_checkboolean is the strict reader, so a non-boolean first argument raises a
				// Lua error here instead of silently becoming false.
				var arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
				DG.Tweening.DOTween.Clear(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Clear");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int To(IntPtr L)
	{
		try
		{
			// Every To branch needs exactly four arguments. The branches are tested in order, and
			// the first whose CheckTypes passes over slots 1 to 4 wins. Reordering the branches
			// can therefore change which DOTween overload a call reaches. A four-argument call
			// that matches none of the listed type sets falls through to the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// This is the only To branch whose first argument is a setter with no getter. The two
			// floats after it are read as the start and end values, and the fourth argument as the
			// duration.
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOSetter<System.Single>, System.Single, System.Single, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOSetter<System.Single>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Because CheckTypes has already validated the slots, the unchecked lua_tonumber
				// reads are used and each result is narrowed from double to float.
				var arg0 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				var arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.Single>, DG.Tweening.Core.DOSetter<System.Single>, System.Single, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.Single>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.Single>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				var arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.Double>, DG.Tweening.Core.DOSetter<System.Double>, System.Double, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.Double>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.Double>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The double overload keeps the end value at full double precision. Only the
				// duration is narrowed to float.
				var arg1 = (System.Double)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.Int32>, DG.Tweening.Core.DOSetter<System.Int32>, System.Int32, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.Int32>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.Int32>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// Casting the double to Int32 truncates toward zero. For example, a Lua end value
				// of 2.9 becomes 2 and -2.9 becomes -2 before DOTween sees it.
				var arg1 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.UInt32>, DG.Tweening.Core.DOSetter<System.UInt32>, System.UInt32, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.UInt32>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.UInt32>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The same truncating cast applies for UInt32, so a fractional end value loses its
				// fraction here.
				var arg1 = (System.UInt32)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.Int64>, DG.Tweening.Core.DOSetter<System.Int64>, System.Int64, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.Int64>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.Int64>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The 64-bit end value is read with tolua_toint64 rather than by casting the
				// double from lua_tonumber, which keeps this overload off the double-to-integer
				// cast used for the 32-bit types.
				var arg1 = LuaInterface.LuaDLL.tolua_toint64(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.UInt64>, DG.Tweening.Core.DOSetter<System.UInt64>, System.UInt64, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.UInt64>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.UInt64>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The unsigned 64-bit branch reads its end value the same way, through
				// tolua_touint64.
				var arg1 = LuaInterface.LuaDLL.tolua_touint64(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<System.String>, DG.Tweening.Core.DOSetter<System.String>, System.String, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<System.String>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<System.String>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The string end value is read with ToLua.ToString. The getter and setter must
				// also be string-typed for this branch to match.
				var arg1 = LuaInterface.ToLua.ToString(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>, DG.Tweening.Core.DOSetter<UnityEngine.Vector2>, UnityEngine.Vector2, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Vector2>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Vector2>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// Vector2, Vector3 and Vector4 end values each use their own ToLua reader that
				// matches the checked type.
				var arg1 = LuaInterface.ToLua.ToVector2(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>, DG.Tweening.Core.DOSetter<UnityEngine.Vector3>, UnityEngine.Vector3, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Vector3>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Vector3>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				var arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>, DG.Tweening.Core.DOSetter<UnityEngine.Vector4>, UnityEngine.Vector4, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Vector4>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Vector4>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				var arg1 = LuaInterface.ToLua.ToVector4(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>, UnityEngine.Vector3, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				var arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Color>, DG.Tweening.Core.DOSetter<UnityEngine.Color>, UnityEngine.Color, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Color>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Color>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// The Color end value is read with ToLua.ToColor. The getter and setter in slots 1
				// and 2 must also be Color-typed for this branch to match.
				var arg1 = LuaInterface.ToLua.ToColor(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.Rect>, DG.Tweening.Core.DOSetter<UnityEngine.Rect>, UnityEngine.Rect, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.Rect>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.Rect>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// Rect is read through the generic StackTraits<Rect>.To reader rather than a
				// dedicated ToLua method.
				var arg1 = LuaInterface.StackTraits<UnityEngine.Rect>.To(L, 3);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>, UnityEngine.RectOffset, System.Single>(L, 1))
			{
				var obj = (DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>)LuaInterface.ToLua.ToObject(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				var arg0 = (DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				// RectOffset is handled as a reference object, so the end value is read with
				// ToObject and cast, like the delegates before it.
				var arg1 = (UnityEngine.RectOffset)LuaInterface.ToLua.ToObject(L, 3);
				LuaInterface.ToLua.IsNull(arg1);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				var o = DG.Tweening.DOTween.To(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// This error is raised both for a count other than four and for four arguments
				// that match none of the type sets above.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.To");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ToAlpha(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ToAlpha");
			// CheckArgsCount requires exactly four arguments before anything is read. The
			// profiling sample opened just above brackets only this count check.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:ToAlpha");
			// CheckDelegate converts slots 1 and 2 to the Color getter and setter delegate types.
			// luaL_checknumber then validates slots 3 and 4 as numbers, and the code narrows them
			// to float.
			var arg0 = (DG.Tweening.Core.DOGetter<UnityEngine.Color>)LuaInterface.ToLua.CheckDelegate<DG.Tweening.Core.DOGetter<UnityEngine.Color>>(L, 1);
			var arg1 = (DG.Tweening.Core.DOSetter<UnityEngine.Color>)LuaInterface.ToLua.CheckDelegate<DG.Tweening.Core.DOSetter<UnityEngine.Color>>(L, 2);
			var arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			var arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			var o = DG.Tweening.DOTween.ToAlpha(arg0, arg1, arg2, arg3);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Sequence(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Sequence");
			// Sequence accepts no arguments, so passing any value from Lua fails this count check
			// before a sequence is created.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:Sequence");
			var o = DG.Tweening.DOTween.Sequence();
			// The new sequence is pushed with PushSealed, unlike the other callbacks, which push
			// their results with PushObject or as integers.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Complete(IntPtr L)
	{
		try
		{
			// The filter-style methods from here to Rewind share one pattern. The first argument
			// is read with ToVarObject as an untyped object that DOTween matches against its
			// tweens. The integer DOTween returns is pushed back as the single Lua result.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// ToVarObject accepts any Lua value without a type check, so whatever is in slot 1
				// is passed on as the object.
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.Complete(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// The optional second argument of Complete must be a real boolean.
				// luaL_checkboolean raises a Lua error for anything else.
				var arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				var o = DG.Tweening.DOTween.Complete(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Complete");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Goto(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// Goto requires its position argument to be a number, which is narrowed to float.
				// For example, Goto(id, 1.5) reaches Goto(arg0, 1.5f).
				var arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				var o = DG.Tweening.DOTween.Goto(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// With three arguments, the third must be a boolean and selects the
				// three-parameter Goto overload.
				var arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				var o = DG.Tweening.DOTween.Goto(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Goto");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Kill(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.Kill(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// Kill's optional second argument is read strictly as a boolean, just as in
				// Complete and Rewind.
				var arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				var o = DG.Tweening.DOTween.Kill(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Kill");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Pause(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Pause");
			// Pause takes exactly one argument. Any other count fails in CheckArgsCount, which
			// raises the error that the catch below turns into a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Pause");
			var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
			var o = DG.Tweening.DOTween.Pause(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.Play(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// For Play, PlayBackwards and PlayForward, the second argument is a second untyped
				// object, not a boolean. Both values are passed to the two-object overload without
				// type checks.
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var o = DG.Tweening.DOTween.Play(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Play");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayBackwards(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.PlayBackwards(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var o = DG.Tweening.DOTween.PlayBackwards(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.PlayBackwards");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayForward(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.PlayForward(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var o = DG.Tweening.DOTween.PlayForward(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.PlayForward");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Restart(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Restart fills in parameters that Lua leaves out with explicit literals: true for the
			// Boolean and -1 for the float. For example, Restart(t) calls Restart(t, true, -1).
			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.Restart(arg0, true, -1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Boolean>(L, 2))
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// lua_toboolean is the unchecked reader. CheckTypes has already confirmed that
				// slot 2 holds a boolean.
				var arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 2);
				var o = DG.Tweening.DOTween.Restart(arg0, arg1, -1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Object>(L, 2))
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var o = DG.Tweening.DOTween.Restart(arg0, arg1, true, -1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Boolean, System.Single>(L, 2))
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 2);
				var arg2 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				var o = DG.Tweening.DOTween.Restart(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Object, System.Boolean>(L, 2))
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				var o = DG.Tweening.DOTween.Restart(arg0, arg1, arg2, -1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var arg1 = LuaInterface.ToLua.ToVarObject(L, 2);
				var arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				var arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				var o = DG.Tweening.DOTween.Restart(arg0, arg1, arg2, arg3);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Restart");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Rewind(IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				var o = DG.Tweening.DOTween.Rewind(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				var arg0 = LuaInterface.ToLua.ToVarObject(L, 1);
				// Rewind's second argument, when present, must be a boolean, and it selects the
				// two-parameter overload.
				var arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				var o = DG.Tweening.DOTween.Rewind(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DG.Tweening.DOTween.Rewind");
			}
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Version(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.DOTween.Version");
			// The Version string is pushed as a Lua string, giving one result.
			LuaInterface.LuaDLL.lua_pushstring(L, DG.Tweening.DOTween.Version);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.DOTween.Version");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_timeScale(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get DG.Tweening.DOTween.timeScale");
			// The float timeScale is widened to double when pushed as a Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, DG.Tweening.DOTween.timeScale);
			ToLuaProfile.AddProfileEndSample("l2c:get DG.Tweening.DOTween.timeScale");
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_timeScale(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set DG.Tweening.DOTween timeScale");
			// The new value is read from stack slot 2, and slot 1 is not read here.
			// luaL_checknumber raises a Lua error if the assigned value is not a number. The value
			// is narrowed to float before being stored, and nothing is pushed back, so the
			// callback returns 0.
			DG.Tweening.DOTween.timeScale = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:set DG.Tweening.DOTween timeScale");
			return 0;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
