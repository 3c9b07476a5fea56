/*
 * Exposes UnityEngine.Camera to Lua through tolua: the Camera type, a few instance members, the
 * static main camera, and the DOTween shake and field-of-view tweens. Register binds each Lua name
 * to a static callback here. Every callback reads its arguments from the Lua stack, calls the
 * Camera member, pushes any result, and returns how many values it pushed. The camera is always at
 * stack index 1, and method arguments start at index 2. Errors thrown inside a callback are caught
 * and turned into Lua errors by LuaDLL.toluaL_exception.
 */
using System;
using LuaInterface;
using DG.Tweening;

public class UnityEngine_CameraWrap
{
	/// <summary>
	/// Must run while the LuaState is registering classes. Every RegFunction and RegVar call has to
	/// come between BeginClass and EndClass, so that the names end up on the Camera class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Behaviour is given as the base type, so Lua lookups that miss a name here fall back to
		// the Behaviour binding.
		L.BeginClass(typeof(UnityEngine.Camera), typeof(UnityEngine.Behaviour), null);
		L.RegFunction("ScreenPointToRay", new LuaCSFunction(ScreenPointToRay));
		L.RegFunction("DOShakePosition", new LuaCSFunction(DOShakePosition));
		L.RegFunction("DOFieldOfView", new LuaCSFunction(DOFieldOfView));
		L.RegVar("nearClipPlane", new LuaCSFunction(get_nearClipPlane), new LuaCSFunction(set_nearClipPlane));
		L.RegVar("orthographic", new LuaCSFunction(get_orthographic), new LuaCSFunction(set_orthographic));
		L.RegVar("cullingMask", new LuaCSFunction(get_cullingMask), new LuaCSFunction(set_cullingMask));
		L.RegVar("clearFlags", new LuaCSFunction(get_clearFlags), new LuaCSFunction(set_clearFlags));
		L.RegVar("targetTexture", new LuaCSFunction(get_targetTexture), new LuaCSFunction(set_targetTexture));
		// Passing null as the setter leaves activeTexture and main read-only from Lua.
		L.RegVar("activeTexture", new LuaCSFunction(get_activeTexture), null);
		L.RegVar("main", new LuaCSFunction(get_main), null);
		L.EndClass();
	}

	/// <summary>
	/// Chooses the overload by argument count alone. Two values (camera, screen point) call the
	/// plain overload, and three values add the stereoscopic-eye argument.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScreenPointToRay(IntPtr L)
	{
		try
		{
			// The count includes the camera itself. For example, cam:ScreenPointToRay(pos) gives
			// 2, and cam:ScreenPointToRay(pos, eye) gives 3.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				UnityEngine.Ray o = obj.ScreenPointToRay(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				// There is no type pre-check for this branch. A third value that is not the eye
				// enum fails inside CheckObject, and the catch below reports it.
				UnityEngine.Camera.MonoOrStereoscopicEye arg1 = (UnityEngine.Camera.MonoOrStereoscopicEye)ToLua.CheckObject(L, 3, typeof(UnityEngine.Camera.MonoOrStereoscopicEye));
				UnityEngine.Ray o = obj.ScreenPointToRay(arg0,arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Any count other than 2 or 3 ends here as a Lua error carrying this message.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Camera.ScreenPointToRay");
			}
		}
		catch (Exception e)
		{
			// Turns a managed exception into a Lua error instead of letting it cross the native
			// callback boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Resolves which DOShakePosition overload to call from the argument count and the types of
	/// arguments 3 and up. Counts 3 to 6 each have a float-strength form and a Vector3-strength
	/// form, and the float form is tested first. The resulting Tweener is pushed as a userdata
	/// object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOShakePosition(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				// The duration argument is checked strictly, because no TypeChecker guard covers
				// index 2. Later arguments use the unchecked lua_tonumber because the branch
				// condition already verified their types.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Single>(L, 3))
			{
				// This branch is reached when the third value passes the Single check, for example
				// cam:DOShakePosition(0.5, 2) shakes with a uniform strength of 2. A Vector3 there
				// falls through to the next branch.
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Single,System.Int32>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				// The cast truncates toward zero, so a Lua value of 10.7 becomes 10.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Vector3,System.Int32>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Single,System.Int32,System.Single>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2,arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Vector3,System.Int32,System.Single>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2,arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.Single,System.Int32,System.Single,System.Boolean>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				// lua_toboolean follows Lua truthiness, so any value other than nil or false reads
				// as true.
				bool arg4 = LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2,arg3,arg4);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<UnityEngine.Vector3,System.Int32,System.Single,System.Boolean>(L, 3))
			{
				UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 5);
				bool arg4 = LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = obj.DOShakePosition(arg0,arg1,arg2,arg3,arg4);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				// This is reached for counts below 2, counts above 6, or argument types that match
				// none of the listed forms.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Camera.DOShakePosition");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly three stack values: the camera, the target field of view, and the duration.
	/// The returned Tweener goes back to Lua as an object.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DOFieldOfView(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOFieldOfView");
			// The profile sample brackets only the argument-count check, not the tween call below
			// it.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DOFieldOfView");
			UnityEngine.Camera obj = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
			ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			DG.Tweening.Tweener o = obj.DOFieldOfView(arg0,arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter pattern shared by the instance properties below. It reads the target from index 1,
	/// checks it, reads the property, and pushes one value. On failure the catch reports the target
	/// together with a nil-index message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nearClipPlane(IntPtr L)
	{
		// Declared outside the try so that the catch can pass whatever was read, which may still
		// be null, to the error report.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.nearClipPlane");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			float ret = ((UnityEngine.Camera)o).nearClipPlane;
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.nearClipPlane");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index nearClipPlane on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_orthographic(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.orthographic");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			bool ret = ((UnityEngine.Camera)o).orthographic;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.orthographic");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index orthographic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cullingMask(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.cullingMask");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			int ret = ((UnityEngine.Camera)o).cullingMask;
			// cullingMask is pushed as a Lua integer, so its layer bits stay exact.
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.cullingMask");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index cullingMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clearFlags(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.clearFlags");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.CameraClearFlags ret = ((UnityEngine.Camera)o).clearFlags;
			// The enum is pushed as a plain number with 280000 added to its integer value. For
			// example, an enum value of 2 reaches Lua as 280002.
			ToLua.Push(L, 280000 + (int)ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.clearFlags");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index clearFlags on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetTexture(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.targetTexture");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.RenderTexture ret = ((UnityEngine.Camera)o).targetTexture;
			// A null texture is handed to ToLua.Push as is.
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.targetTexture");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index targetTexture on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_activeTexture(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.activeTexture");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.RenderTexture ret = ((UnityEngine.Camera)o).activeTexture;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.activeTexture");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index activeTexture on a nil value");
		}
	}

	/// <summary>
	/// A static property, so no instance is read from the stack. Camera.main is looked up on each
	/// access and pushed with PushSealed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_main(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Camera.main");
			ToLua.PushSealed(L, UnityEngine.Camera.main);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Camera.main");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter pattern shared by the properties below. Index 1 holds the target and index 2 holds
	/// the new value. The setter returns 0 because nothing is pushed back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nearClipPlane(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Camera nearClipPlane");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Camera obj = (UnityEngine.Camera)o;
			// luaL_checknumber raises a Lua error when the value is not a number, so the
			// assignment is never reached with bad input.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.nearClipPlane = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Camera nearClipPlane");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index nearClipPlane on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_orthographic(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Camera orthographic");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Camera obj = (UnityEngine.Camera)o;
			// This is a strict check, unlike lua_toboolean: a non-boolean value raises an error
			// rather than being read as truthy.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.orthographic = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Camera orthographic");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index orthographic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cullingMask(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Camera cullingMask");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Camera obj = (UnityEngine.Camera)o;
			// The value is read as a double and then truncated, so 5.9 assigns the mask 5.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cullingMask = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Camera cullingMask");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index cullingMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clearFlags(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Camera clearFlags");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Camera obj = (UnityEngine.Camera)o;
			// The value must convert to the CameraClearFlags enum through CheckObject. Any other
			// value raises an error.
			UnityEngine.CameraClearFlags arg0 = (UnityEngine.CameraClearFlags)ToLua.CheckObject(L, 2, typeof(UnityEngine.CameraClearFlags));
			obj.clearFlags = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Camera clearFlags");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index clearFlags on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_targetTexture(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Camera targetTexture");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Camera obj = (UnityEngine.Camera)o;
			// The generic CheckObject enforces the RenderTexture type on the value at index 2.
			UnityEngine.RenderTexture arg0 = (UnityEngine.RenderTexture)ToLua.CheckObject<UnityEngine.RenderTexture>(L, 2);
			obj.targetTexture = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Camera targetTexture");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o,  "attempt to index targetTexture on a nil value");
		}
	}
}
