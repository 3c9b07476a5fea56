/// <summary>
/// Exposes UnityEngine.Transform to Lua through the ToLua binding layer. Register declares the
/// names Lua may use. Each static callback below receives the raw Lua state, reads the transform
/// from stack slot 1 and its arguments from the slots after it, and calls Unity,
/// Nirvana.TransformExtensions or DOTween. It then pushes any result back and returns how many
/// values it left on the stack. Where a member has several C# overloads, the callback picks one
/// from the argument count and, when counts collide, from the Lua types in given slots, trying
/// branches top to bottom so the first match wins. Any C# exception is caught and turned into a Lua
/// error instead of unwinding through the native Lua frames.
/// </summary>
public class UnityEngine_TransformWrap
{
	/// <summary>
	/// Runs once per LuaState while bindings are being set up, before any Lua script touches a
	/// Transform. Every RegFunction and RegVar call must sit between BeginClass and EndClass,
	/// because they attach to the class table that BeginClass opens; moving one outside that
	/// bracket would register it on the wrong table or nowhere.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Naming Component as the base type lets a Lua lookup that misses on Transform continue
		// into the Component bindings, so inherited members such as gameObject or GetComponent do
		// not need to be repeated in this class.
		L.BeginClass(typeof(UnityEngine.Transform), typeof(UnityEngine.Component));
		// The string is the exact name Lua code calls. The delegate is the single static callback
		// that handles every call under that name, whatever its argument count, so overload
		// selection happens inside the callback rather than here.
		L.RegFunction("SetParent", new LuaInterface.LuaCSFunction(SetParent));
		L.RegFunction("SetPositionAndRotation", new LuaInterface.LuaCSFunction(SetPositionAndRotation));
		L.RegFunction("Translate", new LuaInterface.LuaCSFunction(Translate));
		L.RegFunction("Rotate", new LuaInterface.LuaCSFunction(Rotate));
		L.RegFunction("LookAt", new LuaInterface.LuaCSFunction(LookAt));
		L.RegFunction("InverseTransformPoint", new LuaInterface.LuaCSFunction(InverseTransformPoint));
		L.RegFunction("SetAsFirstSibling", new LuaInterface.LuaCSFunction(SetAsFirstSibling));
		L.RegFunction("SetAsLastSibling", new LuaInterface.LuaCSFunction(SetAsLastSibling));
		L.RegFunction("SetSiblingIndex", new LuaInterface.LuaCSFunction(SetSiblingIndex));
		// Find and GetChild map to engine methods, while FindByName, FindHard and the three Set
		// helpers after them forward to Nirvana.TransformExtensions. To Lua all of them look like
		// ordinary methods on the same object.
		L.RegFunction("Find", new LuaInterface.LuaCSFunction(Find));
		L.RegFunction("GetChild", new LuaInterface.LuaCSFunction(GetChild));
		L.RegFunction("FindByName", new LuaInterface.LuaCSFunction(FindByName));
		L.RegFunction("FindHard", new LuaInterface.LuaCSFunction(FindHard));
		L.RegFunction("SetLocalScale", new LuaInterface.LuaCSFunction(SetLocalScale));
		L.RegFunction("SetLocalPosition", new LuaInterface.LuaCSFunction(SetLocalPosition));
		L.RegFunction("SetPosition", new LuaInterface.LuaCSFunction(SetPosition));
		// The DO names expose DOTween extension methods as if they were members of Transform. Lua
		// calls them with colon syntax, which places the transform in slot 1 exactly as for the
		// engine methods, so the callbacks read it the same way.
		L.RegFunction("DOPlayForward", new LuaInterface.LuaCSFunction(DOPlayForward));
		L.RegFunction("DOPlayBackwards", new LuaInterface.LuaCSFunction(DOPlayBackwards));
		L.RegFunction("DOPause", new LuaInterface.LuaCSFunction(DOPause));
		L.RegFunction("DOKill", new LuaInterface.LuaCSFunction(DOKill));
		L.RegFunction("DOPath", new LuaInterface.LuaCSFunction(DOPath));
		L.RegFunction("DOLocalJump", new LuaInterface.LuaCSFunction(DOLocalJump));
		L.RegFunction("DOJump", new LuaInterface.LuaCSFunction(DOJump));
		L.RegFunction("DOShakeScale", new LuaInterface.LuaCSFunction(DOShakeScale));
		L.RegFunction("DOShakePosition", new LuaInterface.LuaCSFunction(DOShakePosition));
		L.RegFunction("DOPunchScale", new LuaInterface.LuaCSFunction(DOPunchScale));
		L.RegFunction("DOLookAt", new LuaInterface.LuaCSFunction(DOLookAt));
		L.RegFunction("DOScaleY", new LuaInterface.LuaCSFunction(DOScaleY));
		L.RegFunction("DOScaleX", new LuaInterface.LuaCSFunction(DOScaleX));
		L.RegFunction("DOScale", new LuaInterface.LuaCSFunction(DOScale));
		L.RegFunction("DOLocalRotate", new LuaInterface.LuaCSFunction(DOLocalRotate));
		L.RegFunction("DORotate", new LuaInterface.LuaCSFunction(DORotate));
		L.RegFunction("DOLocalMoveZ", new LuaInterface.LuaCSFunction(DOLocalMoveZ));
		L.RegFunction("DOLocalMoveY", new LuaInterface.LuaCSFunction(DOLocalMoveY));
		L.RegFunction("DOLocalMoveX", new LuaInterface.LuaCSFunction(DOLocalMoveX));
		L.RegFunction("DOLocalMove", new LuaInterface.LuaCSFunction(DOLocalMove));
		L.RegFunction("DOMoveY", new LuaInterface.LuaCSFunction(DOMoveY));
		L.RegFunction("DOMoveX", new LuaInterface.LuaCSFunction(DOMoveX));
		L.RegFunction("DOMove", new LuaInterface.LuaCSFunction(DOMove));
		// RegVar ties a property name to a getter and a setter callback: reading t.position in Lua
		// runs get_position, and assigning t.position = v runs set_position with the transform in
		// slot 1 and v in slot 2.
		L.RegVar("position", new LuaInterface.LuaCSFunction(get_position), new LuaInterface.LuaCSFunction(set_position));
		L.RegVar("localPosition", new LuaInterface.LuaCSFunction(get_localPosition), new LuaInterface.LuaCSFunction(set_localPosition));
		L.RegVar("eulerAngles", new LuaInterface.LuaCSFunction(get_eulerAngles), new LuaInterface.LuaCSFunction(set_eulerAngles));
		L.RegVar("localEulerAngles", new LuaInterface.LuaCSFunction(get_localEulerAngles), new LuaInterface.LuaCSFunction(set_localEulerAngles));
		L.RegVar("right", new LuaInterface.LuaCSFunction(get_right), new LuaInterface.LuaCSFunction(set_right));
		L.RegVar("up", new LuaInterface.LuaCSFunction(get_up), new LuaInterface.LuaCSFunction(set_up));
		L.RegVar("forward", new LuaInterface.LuaCSFunction(get_forward), new LuaInterface.LuaCSFunction(set_forward));
		L.RegVar("rotation", new LuaInterface.LuaCSFunction(get_rotation), new LuaInterface.LuaCSFunction(set_rotation));
		L.RegVar("localRotation", new LuaInterface.LuaCSFunction(get_localRotation), new LuaInterface.LuaCSFunction(set_localRotation));
		L.RegVar("localScale", new LuaInterface.LuaCSFunction(get_localScale), new LuaInterface.LuaCSFunction(set_localScale));
		L.RegVar("parent", new LuaInterface.LuaCSFunction(get_parent), new LuaInterface.LuaCSFunction(set_parent));
		// A null setter makes root, childCount and lossyScale read-only from Lua, which matches
		// Unity, where these three properties have no setter.
		L.RegVar("root", new LuaInterface.LuaCSFunction(get_root), null);
		L.RegVar("childCount", new LuaInterface.LuaCSFunction(get_childCount), null);
		L.RegVar("lossyScale", new LuaInterface.LuaCSFunction(get_lossyScale), null);
		L.RegVar("hasChanged", new LuaInterface.LuaCSFunction(get_hasChanged), new LuaInterface.LuaCSFunction(set_hasChanged));
		// Closes the class table opened by BeginClass. Any registration placed after this call
		// would not land on Transform.
		L.EndClass();
	}

	/// <summary>
	/// Handles t:SetParent(p) and t:SetParent(p, keepWorld). The two Unity overloads differ only by
	/// the trailing boolean, so the argument count alone is enough to choose between them and no
	/// type guard is needed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetParent(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on the stack, which for a colon call is the
			// argument count plus one for the transform itself; t:SetParent(p) arrives as 2 and
			// t:SetParent(p, false) as 3.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// CheckObject raises a Lua type error when slot 1 is not a Transform, so a call
				// written with a dot instead of a colon fails here, before anything reaches Unity.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				// Unity's single-argument SetParent behaves like passing true: the object keeps
				// its world position, rotation and scale, and its local values are recomputed
				// under the new parent.
				obj.SetParent(arg0);
				// Returning 0 tells Lua that the call produced no results.
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				// luaL_checkboolean raises a Lua error when slot 3 is not a boolean rather than
				// treating it as truthy, so passing 1 or nil as the flag is rejected.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				// With false Unity keeps the local position, rotation and scale unchanged, so the
				// object can visibly jump to a new place in the world under its new parent.
				obj.SetParent(arg0, arg1);
				return 0;
			}

			// Reached only when no branch matched, for example t:SetParent() with a count of 1 or
			// a call with three extra arguments. luaL_throw raises the message as a Lua error at
			// the calling line.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.SetParent");
		}
		catch (System.Exception e)
		{
			// Catches any C# exception, including Unity's own, and reports it as a Lua error so it
			// never propagates through the native Lua stack frames that invoked this callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps the only SetPositionAndRotation overload; Lua must call t:SetPositionAndRotation(pos,
	/// rot) with exactly those two arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPositionAndRotation(System.IntPtr L)
	{
		try
		{
			// The profiler sample opened here is closed two lines further down, so it measures
			// only the argument-count check and not the conversion or the Unity call.
			ToLuaProfile.AddProfileBeginSample("l2c:SetPositionAndRotation");
			// CheckArgsCount raises a Lua error unless the stack holds exactly 3 values, which is
			// why the reads that follow need no count test of their own.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetPositionAndRotation");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// ToVector3 turns the Lua Vector3 value in slot 2 into a Unity struct; ToQuaternion
			// does the same for the rotation in slot 3.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Quaternion arg1 = LuaInterface.ToLua.ToQuaternion(L, 3);
			// Both values are world-space, and setting them in one call updates the transform once
			// rather than twice, as two separate property assignments would.
			obj.SetPositionAndRotation(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses among six Translate overloads: a Vector3 or three separate floats as the offset,
	/// each either alone or followed by a Space value or a relative-to Transform as the last
	/// argument.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Translate(System.IntPtr L)
	{
		try
		{
			// The count here includes the transform in slot 1, so t:Translate(v) gives 2 and
			// t:Translate(x, y, z, Space.World) gives 5.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two values can only mean t:Translate(v), which Unity applies in the object's own
			// local space by default.
			if (count == 2)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// No type guard protects slot 2 in this branch, so whatever value sits there goes
				// straight to ToVector3.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				obj.Translate(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Space>(L, 3))
			{
				// With three values the last slot decides the overload: a Space is tried first and
				// a Transform second; any other value in slot 3 falls through every branch to the
				// error at the end.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				// The guard already confirmed slot 3 holds a Space, so a plain ToObject read and
				// cast is enough here.
				UnityEngine.Space arg1 = (UnityEngine.Space)LuaInterface.ToLua.ToObject(L, 3);
				LuaInterface.ToLua.IsNull(arg1);
				obj.Translate(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform>(L, 3))
			{
				// Slot 3 holds a Transform, and Unity reads the offset along that other
				// transform's local axes instead of the moving object's own axes.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 3);
				LuaInterface.ToLua.IsNull(arg1);
				obj.Translate(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				// Four values are always taken as three floats. This branch has no type guard, so
				// luaL_checknumber raises a Lua error for any of slots 2 to 4 that is not a
				// number.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Example: t:Translate(1, 0, 0) moves the object one unit along its own x axis,
				// while t:Translate(1, 0, 0, Space.World) would move it along world x.
				obj.Translate(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Space>(L, 5))
			{
				// Five values ending in a Space; this branch is tested before the Transform one,
				// so a value that passes the Space check is always read as a Space.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Space arg3 = (UnityEngine.Space)LuaInterface.ToLua.ToObject(L, 5);
				LuaInterface.ToLua.IsNull(arg3);
				obj.Translate(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform>(L, 5))
			{
				// Five values ending in a Transform: the offset (x, y, z) is measured along the
				// given transform's local axes.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Transform arg3 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 5);
				LuaInterface.ToLua.IsNull(arg3);
				obj.Translate(arg0, arg1, arg2, arg3);
				return 0;
			}

			// Reached for counts other than 2 to 5, or for a count of 3 or 5 whose last value is
			// neither a Space nor a Transform.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.Translate");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses among six Rotate overloads: Euler angles in degrees given as a Vector3 or three
	/// floats, or an axis with an angle, each with or without a trailing Space value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Rotate(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two values mean t:Rotate(eulers), applying the Euler angles in degrees in the
			// object's local space.
			if (count == 2)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				obj.Rotate(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Single>(L, 3))
			{
				// Three values with a number last select the axis-angle form, t:Rotate(axis,
				// degrees). lua_tonumber suffices because the guard already confirmed slot 3 is
				// numeric.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				obj.Rotate(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Space>(L, 3))
			{
				// Three values with a Space last treat slot 2 as Euler angles applied in the given
				// space; this is checked after the numeric test, so a numeric slot 3 never reaches
				// it.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Space arg1 = (UnityEngine.Space)LuaInterface.ToLua.ToObject(L, 3);
				LuaInterface.ToLua.IsNull(arg1);
				obj.Rotate(arg0, arg1);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Single, System.Single>(L, 2))
			{
				// With four values the guard covers slots 2 to 4 together: three numbers mean x, y
				// and z Euler angles. It is tested before the axis-angle-space form, so
				// t:Rotate(0, 90, 0) lands here.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				obj.Rotate(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Single, UnityEngine.Space>(L, 2))
			{
				// Otherwise four values must be an axis vector, an angle and a Space, as in
				// t:Rotate(Vector3.up, 45, Space.World); a mix matching neither guard falls
				// through to the error.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				UnityEngine.Space arg2 = (UnityEngine.Space)LuaInterface.ToLua.ToObject(L, 4);
				LuaInterface.ToLua.IsNull(arg2);
				obj.Rotate(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				// Five values have only one overload, so there is no guard; the three floats are
				// checked with luaL_checknumber and slot 5 with CheckObject against Space, each
				// raising a Lua error on a mismatch.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Space arg3 = (UnityEngine.Space)LuaInterface.ToLua.CheckObject(L, 5, typeof(UnityEngine.Space));
				obj.Rotate(arg0, arg1, arg2, arg3);
				return 0;
			}

			// Reached for counts outside 2 to 5, or when a three- or four-value call fails every
			// type guard.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.Rotate");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses among four LookAt overloads: the target is either a Transform or a world-space
	/// point, optionally followed by a world-up vector that controls roll.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int LookAt(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two values where slot 2 is a Transform: the object turns so its forward axis points
			// at that transform's current world position.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform>(L, 2))
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// ToObject is safe here because the guard on this branch already confirmed the
				// type of slot 2.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				obj.LookAt(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 2))
			{
				// A Vector3 target is a world-space point to face, not a direction; passing a
				// direction here would aim at a point near the world origin.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				obj.LookAt(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Vector3>(L, 2))
			{
				// With three values the guard checks slots 2 and 3 together, so this branch needs
				// both a Transform target and a Vector3 up value.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.ToObject(L, 2);
				LuaInterface.ToLua.IsNull(arg0);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				obj.LookAt(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, UnityEngine.Vector3>(L, 2))
			{
				// Three values with a Vector3 target and a Vector3 up; a call whose target type
				// fits neither three-value branch reaches the error below.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				// The up vector only hints at how to roll the object around its forward axis; it
				// need not be perpendicular to the look direction.
				obj.LookAt(arg0, arg1);
				return 0;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.LookAt");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Converts a world-space point into this transform's local space and returns it to Lua,
	/// accepting the point either as one Vector3 or as three numbers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int InverseTransformPoint(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two values mean the point arrives as a single Vector3 in slot 2.
			if (count == 2)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				// Unity applies the inverse of position, rotation and scale, so the result depends
				// on the whole parent chain, not only on this transform's local values.
				UnityEngine.Vector3 o = obj.InverseTransformPoint(arg0);
				// Pushes the converted point and returns 1, so the Lua call yields exactly one
				// value.
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				// Four values mean the point arrives as three numbers; luaL_checknumber rejects
				// any non-number in slots 2 to 4.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Example: for a transform at world (10, 0, 0) with no rotation and unit scale,
				// InverseTransformPoint(12, 0, 0) returns (2, 0, 0).
				UnityEngine.Vector3 o = obj.InverseTransformPoint(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}

			// Reached for any count other than 2 or 4, such as a call with two loose numbers.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.InverseTransformPoint");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Moves the transform to index 0 among its parent's children; the Lua call must pass nothing
	/// but the transform.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAsFirstSibling(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetAsFirstSibling");
			// Exactly one stack value is allowed, so t:SetAsFirstSibling(true) raises a Lua error
			// instead of ignoring the extra value.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetAsFirstSibling");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Every sibling that was before this transform shifts up by one index.
			obj.SetAsFirstSibling();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Moves the transform to the end of its parent's child list; in a UI canvas this also makes it
	/// draw on top of its siblings.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetAsLastSibling(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetAsLastSibling");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetAsLastSibling");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// The remaining siblings keep their relative order and close the gap left behind.
			obj.SetAsLastSibling();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Places the transform at a given index among its siblings; the Lua call passes one number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetSiblingIndex(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetSiblingIndex");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetSiblingIndex");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// The Lua number is cast to Int32, which truncates toward zero: an index of 2.7
			// becomes 2 and -0.5 becomes 0.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetSiblingIndex(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up a descendant by name or slash-separated path relative to this transform and returns
	/// it to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Find(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Find");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Find");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// The name or path is read from slot 2; exactly two stack values are required by the
			// count check above.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Unity's Transform.Find searches only below this transform, not the whole scene; a
			// path such as "Panel/Button" descends one level per segment.
			UnityEngine.Transform o = obj.Find(arg0);
			// When nothing matches, Find returns null and that null is pushed as the result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the direct child at a zero-based index.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetChild(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetChild");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetChild");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// As with SetSiblingIndex, the cast truncates a fractional Lua number. Unity throws
			// for an index outside 0 to childCount - 1, and the catch below turns that into a Lua
			// error.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Transform o = obj.GetChild(arg0);
			// Pushes the child and returns 1, giving Lua one result.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards one, two or three name strings to Nirvana.TransformExtensions.FindByName, choosing
	/// the overload purely from how many strings were passed after the transform.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FindByName(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Every string slot in each branch is read with CheckString, so the overload is
				// picked from the count alone and not from slot types.
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				UnityEngine.Transform o = Nirvana.TransformExtensions.FindByName(obj, arg0);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				// Three stack values pass two strings, in the order given, to the two-string
				// overload.
				UnityEngine.Transform o = Nirvana.TransformExtensions.FindByName(obj, arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
				System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
				System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
				// Four stack values pass three strings in the order given.
				UnityEngine.Transform o = Nirvana.TransformExtensions.FindByName(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}

			// Reached for a count of 1 or more than 4.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.FindByName");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps Nirvana.TransformExtensions.FindHard with exactly one string argument and returns its
	/// Transform result to Lua unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int FindHard(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:FindHard");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:FindHard");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Whatever FindHard returns, including null, is pushed as the single result.
			UnityEngine.Transform o = Nirvana.TransformExtensions.FindHard(obj, arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lets Lua set a scale from three plain numbers through
	/// Nirvana.TransformExtensions.SetLocalScale, without building a Vector3 value on the Lua side.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalScale(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLocalScale");
			// Exactly four stack values are required: the transform followed by x, y and z.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetLocalScale");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Each component is read with luaL_checknumber, so a missing or non-numeric value
			// raises a Lua error before the helper runs.
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			Nirvana.TransformExtensions.SetLocalScale(obj, arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as SetLocalScale: three numbers after the transform, forwarded to
	/// Nirvana.TransformExtensions.SetLocalPosition.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLocalPosition(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLocalPosition");
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetLocalPosition");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The three floats are passed in x, y, z order straight from slots 2, 3 and 4.
			Nirvana.TransformExtensions.SetLocalPosition(obj, arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same three-number form, forwarding to Nirvana.TransformExtensions.SetPosition; only the
	/// count and numeric types of the arguments are checked here.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosition(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetPosition");
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetPosition");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			Nirvana.TransformExtensions.SetPosition(obj, arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls DOTween's DOPlayForward for the tweens whose target is this transform and returns to
	/// Lua the integer count it reports.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlayForward(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOPlayForward");
			// Exactly one stack value, the transform, is allowed.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DOPlayForward");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Int32 o = DG.Tweening.ShortcutExtensions.DOPlayForward(obj);
			// lua_pushinteger hands the count back as a Lua integer; 0 means no tween was
			// affected.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Counterpart of DOPlayForward that plays this transform's tweens backwards and returns how
	/// many were affected.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOPlayBackwards(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOPlayBackwards");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DOPlayBackwards");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// The returned integer is pushed unchanged and is the only result.
			System.Int32 o = DG.Tweening.ShortcutExtensions.DOPlayBackwards(obj);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pauses this transform's tweens through DOTween and returns the number it reports.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOPause(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOPause");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DOPause");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// A result of 0 tells the Lua caller that no tween was paused.
			System.Int32 o = DG.Tweening.ShortcutExtensions.DOPause(obj);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Kills tweens whose target is this transform. With a second boolean argument set to true they
	/// are completed first, jumping to their end values before removal.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOKill(System.IntPtr L)
	{
		try
		{
			// The count chooses between the plain form and the form that carries the complete
			// flag.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Without the flag DOTween kills the tweens where they stand, leaving the
				// transform at its current in-between values.
				System.Int32 o = DG.Tweening.ShortcutExtensions.DOKill(obj);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// luaL_checkboolean rejects a non-boolean second argument with a Lua error.
				System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				// Like the other control calls, the count of killed tweens is pushed as one
				// integer result.
				System.Int32 o = DG.Tweening.ShortcutExtensions.DOKill(obj, arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			// Reached when more than one extra argument is passed.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOKill");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Builds a path tween through a list of waypoints. Each extra argument adds, in order, path
	/// type, path mode, resolution and gizmo colour, and the count alone picks the overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOPath(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// CheckStructArray converts the Lua array in slot 2 into a C# array of Vector3 and
				// raises a Lua error when slot 2 cannot be read that way.
				UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				// Slot 3 is the duration in seconds.
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// DOTween starts the tween from the transform's current world position, so the
				// first waypoint is the first point the object moves toward.
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o = DG.Tweening.ShortcutExtensions.DOPath(obj, arg0, arg1);
				// PushObject returns the tween to Lua as a userdata, so scripts can chain further
				// settings such as easing or callbacks on it.
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The path type is checked with CheckObject against typeof(PathType), which raises
				// a Lua error when slot 4 is not accepted as that type.
				DG.Tweening.PathType arg2 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o = DG.Tweening.ShortcutExtensions.DOPath(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.PathType arg2 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				// The path mode in slot 5 is checked the same way, against typeof(PathMode).
				DG.Tweening.PathMode arg3 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o = DG.Tweening.ShortcutExtensions.DOPath(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.PathType arg2 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				DG.Tweening.PathMode arg3 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
				// The resolution is cast from the Lua number to Int32, truncating any fraction, so
				// 10.9 becomes 10.
				System.Int32 arg4 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o = DG.Tweening.ShortcutExtensions.DOPath(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 7)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3[] arg0 = LuaInterface.ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.PathType arg2 = (DG.Tweening.PathType)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.PathType));
				DG.Tweening.PathMode arg3 = (DG.Tweening.PathMode)LuaInterface.ToLua.CheckObject(L, 5, typeof(DG.Tweening.PathMode));
				System.Int32 arg4 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				// CheckNullable reads slot 7 as a Nullable Color for DOTween's editor gizmo.
				System.Nullable<UnityEngine.Color> arg5 = LuaInterface.ToLua.CheckNullable<UnityEngine.Color>(L, 7);
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> o = DG.Tweening.ShortcutExtensions.DOPath(obj, arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for counts below 3 or above 7.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOPath");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Creates a jump tween in local space and returns it as a DOTween Sequence. Five values give
	/// end position, jump power, number of jumps and duration; a sixth adds snapping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalJump(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				// Slot 3 is the jump power, the height added to each arc.
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The number of jumps is cast to Int32, so 2.9 becomes 2.
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Slot 5 is the total duration in seconds for all jumps together.
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				DG.Tweening.Sequence o = DG.Tweening.ShortcutExtensions.DOLocalJump(obj, arg0, arg1, arg2, arg3);
				// Sequence is a sealed class, so the returned value is pushed with PushSealed
				// rather than PushObject.
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// The optional sixth value, when true, makes DOTween round the animated position
				// to whole numbers on each update.
				System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				DG.Tweening.Sequence o = DG.Tweening.ShortcutExtensions.DOLocalJump(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}

			// Reached for any count other than 5 or 6.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalJump");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// World-space counterpart of DOLocalJump with the same argument layout and the same Sequence
	/// result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOJump(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// Unlike DOLocalJump, the end position here is a world-space point.
				DG.Tweening.Sequence o = DG.Tweening.ShortcutExtensions.DOJump(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// The snapping flag is read the same way as in DOLocalJump and must be a real
				// boolean.
				System.Boolean arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
				DG.Tweening.Sequence o = DG.Tweening.ShortcutExtensions.DOJump(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushSealed(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOJump");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Shakes the scale. Slot 3 may be a float strength, equal on all axes, or a Vector3 strength
	/// per axis; each longer form appends vibrato, randomness and fadeOut in that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOShakeScale(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// Two values use only the duration, leaving strength and the rest at DOTween's
				// defaults.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Slot 2, the duration, has the same type in every overload and lies before the
				// guarded range, so it is checked with luaL_checknumber in each branch.
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// The tweener is pushed as a userdata so Lua can chain settings on it.
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Single>(L, 3))
			{
				// Each guard starts at slot 3 and covers every remaining slot, so a call matches
				// only when all trailing values have the expected types. At each count the float
				// strength is tried before the Vector3 strength.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// lua_tonumber is enough here because the guard already confirmed slot 3 is a
				// number.
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 3))
			{
				// A Vector3 in slot 3 gives a separate strength per axis, for example (0.2, 0.5,
				// 0) shakes y harder and leaves z alone.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32>(L, 3))
			{
				// Four values add vibrato as an integer in slot 4 after a float strength.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				// Vibrato is cast to Int32 after the guard confirmed slot 4 is numeric; a
				// fractional value is truncated.
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32>(L, 3))
			{
				// Same four-value layout as above with a Vector3 strength.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32, System.Single>(L, 3))
			{
				// Five values add randomness as a float in slot 5.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				// Randomness is passed to DOTween unchanged; no range is enforced by this wrapper.
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32, System.Single>(L, 3))
			{
				// Five-value form with a Vector3 strength.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32, System.Single, System.Boolean>(L, 3))
			{
				// Six values add the fadeOut flag in slot 6.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				// lua_toboolean is enough here because the guard already required a boolean in
				// slot 6.
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32, System.Single, System.Boolean>(L, 3))
			{
				// Six-value form with a Vector3 strength.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakeScale(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for counts outside 2 to 6, or when the trailing types fit neither strength
			// form, as in t:DOShakeScale(1, "x").
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOShakeScale");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as DOShakeScale but for position shakes, with one more optional flag: the
	/// six-value form adds snapping, and the seven-value form adds fadeOut after it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOShakePosition(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// Two values give only the duration; everything else takes DOTween's defaults.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Single>(L, 3))
			{
				// Float strength in slot 3 shakes every axis by the same amount.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 3))
			{
				// A Vector3 strength limits the shake per axis, e.g. (1, 0, 0) shakes only along
				// x.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32>(L, 3))
			{
				// The guard over slots 3 and 4 must see a number followed by an integer-compatible
				// number.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32>(L, 3))
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32, System.Single>(L, 3))
			{
				// Randomness in slot 5 is passed through unchanged.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32, System.Single>(L, 3))
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32, System.Single, System.Boolean>(L, 3))
			{
				// Unlike DOShakeScale, the sixth position here is snapping, not fadeOut.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				// When true, snapping rounds the shaken position to whole numbers.
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32, System.Single, System.Boolean>(L, 3))
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 7 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Int32, System.Single, System.Boolean, System.Boolean>(L, 3))
			{
				// Seven values carry both flags: snapping in slot 6 and fadeOut in slot 7.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				// fadeOut lets the shake weaken toward the end of the duration instead of stopping
				// abruptly.
				System.Boolean arg5 = LuaInterface.LuaDLL.lua_toboolean(L, 7);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 7 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Int32, System.Single, System.Boolean, System.Boolean>(L, 3))
			{
				// Seven-value form with a Vector3 strength; the guard must match all five trailing
				// slots.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				System.Boolean arg4 = LuaInterface.LuaDLL.lua_toboolean(L, 6);
				System.Boolean arg5 = LuaInterface.LuaDLL.lua_toboolean(L, 7);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOShakePosition(obj, arg0, arg1, arg2, arg3, arg4, arg5);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for counts outside 2 to 7, or when the trailing types fit neither strength
			// form.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOShakePosition");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Punches the scale toward a given offset and back. Three to five values add, in order,
	/// duration, vibrato and elasticity, and the count alone selects the overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOPunchScale(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// The punch is an offset added to the current scale at the peak, not a target
				// scale.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The tweener is pushed as a userdata so Lua can chain further settings.
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOPunchScale(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// Vibrato is cast to Int32, truncating any fraction.
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOPunchScale(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Elasticity in slot 5 is passed to DOTween as a float; this wrapper enforces no
				// range on it.
				System.Single arg3 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOPunchScale(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for any count other than 3, 4 or 5.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOPunchScale");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens the rotation so the object ends up facing a world point, optionally constrained to
	/// one axis and given an up vector.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLookAt(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Slot 2 is a world-space point to face, as in LookAt.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLookAt(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The axis constraint is checked against typeof(AxisConstraint) and raises a Lua
				// error when slot 4 is not accepted as that type.
				DG.Tweening.AxisConstraint arg2 = (DG.Tweening.AxisConstraint)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.AxisConstraint));
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLookAt(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.AxisConstraint arg2 = (DG.Tweening.AxisConstraint)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.AxisConstraint));
				// CheckNullable reads slot 5 as a Nullable Vector3 for the up direction.
				System.Nullable<UnityEngine.Vector3> arg3 = LuaInterface.ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLookAt(obj, arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for any count other than 3, 4 or 5.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLookAt");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the y scale to the given value over the given duration; exactly three stack
	/// values are required.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOScaleY(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOScaleY");
			// A fourth argument is rejected by this check, since the wrapper exposes only this one
			// signature.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DOScaleY");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// Slot 2 is the end value and slot 3 the duration in seconds.
			DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOScaleY(obj, arg0, arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the x scale; the layout matches DOScaleY.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOScaleX(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DOScaleX");
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:DOScaleX");
			UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// The tweener is returned to Lua as a userdata.
			DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOScaleX(obj, arg0, arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens the whole scale. A number in slot 2 means a uniform end scale, and a Vector3 means a
	/// per-axis end scale.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOScale(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// A number in slot 2 is tested first; a Vector3 value is not a number, so it falls
			// through to the next branch.
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.Single, System.Single>(L, 2))
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Example: t:DOScale(2, 0.5) scales to (2, 2, 2) over half a second.
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOScale(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Single>(L, 2))
			{
				// Per-axis form, e.g. t:DOScale(Vector3(1, 2, 1), 0.5) stretches only y.
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOScale(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for any count other than 3, or when slot 2 is neither a number nor a
			// Vector3.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOScale");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens local rotation toward Euler angles in degrees, optionally with a RotateMode chosen by
	/// a fourth value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalRotate(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				// Slot 3 is the duration in seconds.
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalRotate(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The RotateMode is checked against typeof(RotateMode); with the three-value form
				// DOTween's default mode is used.
				DG.Tweening.RotateMode arg2 = (DG.Tweening.RotateMode)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.RotateMode));
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalRotate(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalRotate");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// World-space counterpart of DOLocalRotate with the same argument layout.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DORotate(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DORotate(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The mode in slot 4 is checked the same way as in DOLocalRotate.
				DG.Tweening.RotateMode arg2 = (DG.Tweening.RotateMode)LuaInterface.ToLua.CheckObject(L, 4, typeof(DG.Tweening.RotateMode));
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DORotate(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DORotate");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the local z coordinate; three values give end value and duration, and a fourth
	/// adds snapping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveZ(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Slot 2 is the end z value in the parent's space.
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveZ(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The snapping flag must be a real boolean, otherwise luaL_checkboolean raises a
				// Lua error.
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveZ(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalMoveZ");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the local y coordinate, with the same optional snapping flag as DOLocalMoveZ.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveY(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Slots 2 and 3 are read with luaL_checknumber, so non-numbers raise a Lua error.
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveY(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveY(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalMoveY");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the local x coordinate, with the same layout as the other single-axis moves.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMoveX(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveX(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMoveX(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalMoveX");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens the local position toward a Vector3 end value; a fourth value adds snapping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOLocalMove(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// The end value in slot 2 is expressed in the parent's space.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMove(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// When true, snapping rounds the animated position to whole numbers.
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOLocalMove(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOLocalMove");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the world y coordinate; end value and duration, plus optional snapping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOMoveY(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMoveY(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMoveY(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOMoveY");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens only the world x coordinate, with the same layout as DOMoveY.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOMoveX(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMoveX(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMoveX(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOMoveX");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Tweens the world position toward a Vector3 end value; a fourth value adds snapping.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int DOMove(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				// Unlike DOLocalMove, the end value here is a world-space point.
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMove(obj, arg0, arg1);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Transform obj = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 1);
				LuaInterface.ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				// The optional snapping flag is read with luaL_checkboolean.
				System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				DG.Tweening.Tweener o = DG.Tweening.ShortcutExtensions.DOMove(obj, arg0, arg1, arg2);
				LuaInterface.ToLua.PushObject(L, o);
				return 1;
			}

			// Reached for any count other than 3 or 4.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Transform.DOMove");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter behind reading t.position in Lua; it pushes the world-space position as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_position(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it, together with the nil-indexing
		// message, to toluaL_exception.
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.position");
			// ToObject reads slot 1 without a type check; a value of the wrong type surfaces as an
			// InvalidCastException at the cast below and is caught like any other exception.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// ret is a struct copy, so changing the pushed value in Lua leaves the transform
			// untouched until it is assigned back through the setter.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).position;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.position");
			return 1;
		}
		catch (System.Exception e)
		{
			// When o is null this call reports the property name in the error, which tells a Lua
			// caller which read on a nil object failed.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.localPosition, the position relative to the parent, which equals the world
	/// position for a root object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_localPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.localPosition");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// As with position, Lua receives a copy; t.localPosition.x = 1 alone does not move the
			// object.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).localPosition;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.localPosition");
			return 1;
		}
		catch (System.Exception e)
		{
			// Same error path as get_position, naming localPosition in the message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localPosition on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.eulerAngles, the world rotation expressed as degrees.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_eulerAngles(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.eulerAngles");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Unity derives these angles from the stored quaternion and returns each in the 0 to
			// 360 range, so an angle set as -90 reads back as 270.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).eulerAngles;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.eulerAngles");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eulerAngles on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.localEulerAngles, the rotation relative to the parent in degrees.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_localEulerAngles(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.localEulerAngles");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Like eulerAngles these are recomputed from the quaternion, so they may not equal the
			// values last written.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).localEulerAngles;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.localEulerAngles");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localEulerAngles on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.right, the object's x axis expressed in world space.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_right(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.right");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// The vector comes from the world rotation, so it has unit length regardless of scale.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).right;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.right");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.up, the object's y axis in world space.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_up(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.up");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Computed from the world rotation on each read; nothing is cached here.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).up;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.up");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index up on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.forward, the object's z axis in world space.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_forward(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.forward");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// This is the axis LookAt points at its target.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).forward;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.forward");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index forward on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.rotation, the world rotation as a quaternion.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.rotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// A Quaternion result goes through the Push overload that builds the Lua Quaternion
			// value.
			UnityEngine.Quaternion ret = ((UnityEngine.Transform)o).rotation;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.rotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.localRotation, the rotation relative to the parent as a quaternion.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_localRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.localRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// For an object without a parent this equals the world rotation.
			UnityEngine.Quaternion ret = ((UnityEngine.Transform)o).localRotation;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.localRotation");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localRotation on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.localScale, the scale relative to the parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_localScale(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.localScale");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// The pushed value is a copy; scaling needs an assignment through set_localScale or a
			// helper such as SetLocalScale.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).localScale;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.localScale");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localScale on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.parent; for an object at the scene root Unity returns null, and that null is
	/// what gets pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_parent(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.parent");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Read directly from Unity on each call, so it reflects any reparenting done since the
			// last read.
			UnityEngine.Transform ret = ((UnityEngine.Transform)o).parent;
			// A Transform result is pushed as an object reference, unlike the vector getters that
			// push value copies.
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.parent");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}

	/// <summary>
	/// Getter for the read-only t.root, the topmost transform above this one, or the transform
	/// itself when it has no parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_root(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.root");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Unity walks up the parent chain to find this, so it always reflects the current
			// hierarchy.
			UnityEngine.Transform ret = ((UnityEngine.Transform)o).root;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.root");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
	}

	/// <summary>
	/// Getter for the read-only t.childCount, the number of direct children only, not all
	/// descendants.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_childCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.childCount");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Valid GetChild indices run from 0 to this value minus 1.
			System.Int32 ret = ((UnityEngine.Transform)o).childCount;
			// Pushed with lua_pushinteger so Lua receives an integer, not a float.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.childCount");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index childCount on a nil value");
		}
	}

	/// <summary>
	/// Getter for the read-only t.lossyScale, the approximate world scale built from the whole
	/// parent chain.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_lossyScale(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.lossyScale");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// It can only approximate the world scale when a rotated parent is scaled unevenly,
			// which is why Unity offers no setter and Register passes none.
			UnityEngine.Vector3 ret = ((UnityEngine.Transform)o).lossyScale;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.lossyScale");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index lossyScale on a nil value");
		}
	}

	/// <summary>
	/// Getter for t.hasChanged, Unity's flag that is raised when the transform is modified.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_hasChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.Transform.hasChanged");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// Unity sets the flag on changes but never clears it, so code that polls it must write
			// false after each check.
			System.Boolean ret = ((UnityEngine.Transform)o).hasChanged;
			// Pushed as a Lua boolean with lua_pushboolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.Transform.hasChanged");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hasChanged on a nil value");
		}
	}

	/// <summary>
	/// Setter behind t.position = v in Lua: slot 1 holds the transform and slot 2 the assigned
	/// value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_position(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform position");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			// The cast raises an InvalidCastException for a non-Transform slot 1; the catch
			// reports it as a Lua error.
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			// ToVector3 turns the Lua Vector3 value in slot 2 into a Unity struct.
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Setting the world position makes Unity recompute localPosition from the parent
			// chain.
			obj.position = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform position");
			return 0;
		}
		catch (System.Exception e)
		{
			// Setters return 0 on success and report failures through the same nil-indexing
			// message as the getters.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.localPosition; the value is relative to the parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_localPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform localPosition");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// For a root object this is the same as setting the world position.
			obj.localPosition = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform localPosition");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localPosition on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.eulerAngles in degrees, world space.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_eulerAngles(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform eulerAngles");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Unity converts the angles to a quaternion, so reading them back may give an
			// equivalent but different triple, such as 270 for -90.
			obj.eulerAngles = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform eulerAngles");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index eulerAngles on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.localEulerAngles in degrees, relative to the parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_localEulerAngles(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform localEulerAngles");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// The angles are converted to a quaternion on assignment, just as for eulerAngles.
			obj.localEulerAngles = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform localEulerAngles");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localEulerAngles on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.right: assigning a direction rotates the object so its x axis points along it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_right(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform right");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Only the object's rotation changes; its position and scale stay as they were.
			obj.right = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform right");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index right on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.up: rotates the object so its y axis points along the given direction.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_up(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform up");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Like set_right, this changes only the rotation.
			obj.up = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform up");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index up on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.forward: rotates the object so its z axis faces the given direction.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_forward(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform forward");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// A common Lua idiom is t.forward = target.position - t.position to face a point.
			obj.forward = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform forward");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index forward on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.rotation, the world rotation as a quaternion.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform rotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			// ToQuaternion converts the Lua Quaternion value in slot 2 into a Unity struct.
			UnityEngine.Quaternion arg0 = LuaInterface.ToLua.ToQuaternion(L, 2);
			// Unity derives the local rotation from this world value and the parent's rotation.
			obj.rotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform rotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.localRotation, relative to the parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_localRotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform localRotation");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Quaternion arg0 = LuaInterface.ToLua.ToQuaternion(L, 2);
			// Assigning a quaternion avoids the angle wrapping that reading and writing Euler
			// angles introduces.
			obj.localRotation = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform localRotation");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localRotation on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.localScale, relative to the parent.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_localScale(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform localScale");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// The whole Vector3 is replaced; there is no way to set a single component through
			// this property alone.
			obj.localScale = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform localScale");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index localScale on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.parent; assigning through the property keeps the world position, rotation and
	/// scale, like SetParent(p) with no flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_parent(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform parent");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			// The new parent is read with CheckObject<Transform>, which raises a Lua error when
			// slot 2 holds another kind of object.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			// Unity recomputes the local values so the object stays put in the world under its new
			// parent.
			obj.parent = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform parent");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}

	/// <summary>
	/// Setter for t.hasChanged, normally used to write false after a change has been handled.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_hasChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.Transform hasChanged");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.Transform obj = (UnityEngine.Transform)o;
			// luaL_checkboolean raises a Lua error for a non-boolean value, so t.hasChanged = nil
			// is rejected.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// Writing false re-arms the flag; Unity raises it again on the next modification of
			// the transform.
			obj.hasChanged = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.Transform hasChanged");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index hasChanged on a nil value");
		}
	}
}
