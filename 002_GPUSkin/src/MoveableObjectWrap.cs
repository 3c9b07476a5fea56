/*
 * Exposes MoveableObject to Lua through the tolua bridge. Register builds the class table once and
 * binds each Lua-visible method name and property to a static callback here. Every callback gets
 * the raw Lua state, reads the receiver from stack slot 1 and the arguments after it, forwards
 * them to the matching MoveableObject member, and returns how many values it pushed back.
 * Overloaded members are chosen by how many values sit on the stack, while single-signature ones
 * require an exact count. SetGridFindWay and SetLogicMap are static, take no receiver, and so read
 * their arguments from slot 1 onward.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state: every member is static, and the class only groups Register with the callbacks it
/// binds, so nothing here has to be created or disposed.
/// </summary>
public class MoveableObjectWrap
{
	/// <summary>
	/// Must run against a Lua state before any script touches MoveableObject. BeginClass opens the
	/// class table and EndClass closes it, so a new member needs its RegFunction or RegVar line
	/// inside this bracket plus a matching callback below.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// MonoBehaviour is given as the base type, so Lua lookups that find no member registered
		// here go on to the base class's bindings.
		L.BeginClass(typeof(MoveableObject), typeof(UnityEngine.MonoBehaviour));
		// Each string is the name scripts call and is bound to the static callback of the same
		// name, so renaming a string breaks existing script calls even if the C# side still
		// compiles.
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		L.RegFunction("SetRotateCallback", new LuaInterface.LuaCSFunction(SetRotateCallback));
		L.RegFunction("SetMoveCallback", new LuaInterface.LuaCSFunction(SetMoveCallback));
		L.RegFunction("SetOffset", new LuaInterface.LuaCSFunction(SetOffset));
		L.RegFunction("GetOffsetY", new LuaInterface.LuaCSFunction(GetOffsetY));
		L.RegFunction("GetOffset", new LuaInterface.LuaCSFunction(GetOffset));
		L.RegFunction("SetPosition", new LuaInterface.LuaCSFunction(SetPosition));
		L.RegFunction("SetRotation", new LuaInterface.LuaCSFunction(SetRotation));
		L.RegFunction("RotateTo", new LuaInterface.LuaCSFunction(RotateTo));
		L.RegFunction("StopRotate", new LuaInterface.LuaCSFunction(StopRotate));
		L.RegFunction("MoveTo", new LuaInterface.LuaCSFunction(MoveTo));
		L.RegFunction("StopMove", new LuaInterface.LuaCSFunction(StopMove));
		L.RegFunction("Height", new LuaInterface.LuaCSFunction(Height));
		L.RegFunction("SetEnterWaterCallBack", new LuaInterface.LuaCSFunction(SetEnterWaterCallBack));
		L.RegFunction("Jump", new LuaInterface.LuaCSFunction(Jump));
		L.RegFunction("SimpleJump", new LuaInterface.LuaCSFunction(SimpleJump));
		L.RegFunction("ForceLanding", new LuaInterface.LuaCSFunction(ForceLanding));
		L.RegFunction("StopQinggong", new LuaInterface.LuaCSFunction(StopQinggong));
		L.RegFunction("AdjustMoveMent", new LuaInterface.LuaCSFunction(AdjustMoveMent));
		L.RegFunction("SetQingGongTarget", new LuaInterface.LuaCSFunction(SetQingGongTarget));
		L.RegFunction("SetGravityMultiplier", new LuaInterface.LuaCSFunction(SetGravityMultiplier));
		L.RegFunction("SetGridFindWay", new LuaInterface.LuaCSFunction(SetGridFindWay));
		L.RegFunction("SetLogicMap", new LuaInterface.LuaCSFunction(SetLogicMap));
		L.RegFunction("SetDrag", new LuaInterface.LuaCSFunction(SetDrag));
		L.RegFunction("JumpFormAir", new LuaInterface.LuaCSFunction(JumpFormAir));
		L.RegFunction("SetIsKeepGroundH", new LuaInterface.LuaCSFunction(SetIsKeepGroundH));
		// RegVar pairs a getter callback with a setter callback, so Lua reads and assignments such
		// as mo.isWalkFree = true run these callbacks as property access rather than as method
		// calls.
		L.RegVar("isWalkFree", new LuaInterface.LuaCSFunction(get_isWalkFree), new LuaInterface.LuaCSFunction(set_isWalkFree));
		L.RegVar("enableQingGong", new LuaInterface.LuaCSFunction(get_enableQingGong), new LuaInterface.LuaCSFunction(set_enableQingGong));
		L.RegVar("checkBuilding", new LuaInterface.LuaCSFunction(get_checkBuilding), new LuaInterface.LuaCSFunction(set_checkBuilding));
		// No setter is registered for IsOnGround, so Lua can read it but an assignment has no
		// callback to reach.
		L.RegVar("IsOnGround", new LuaInterface.LuaCSFunction(get_IsOnGround), null);
		L.RegVar("JumpHorizonSpeed", new LuaInterface.LuaCSFunction(get_JumpHorizonSpeed), new LuaInterface.LuaCSFunction(set_JumpHorizonSpeed));
		L.RegVar("IsFly", new LuaInterface.LuaCSFunction(get_IsFly), new LuaInterface.LuaCSFunction(set_IsFly));
		L.RegVar("CheckWater", new LuaInterface.LuaCSFunction(get_CheckWater), new LuaInterface.LuaCSFunction(set_CheckWater));
		L.RegVar("WaterHeight", new LuaInterface.LuaCSFunction(get_WaterHeight), new LuaInterface.LuaCSFunction(set_WaterHeight));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a function pointer under
	/// ahead-of-time compilation. Every callback below carries it for the same reason and must stay
	/// static.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			// The profile sample opens and closes around the argument-count check only, so the
			// time spent in the forwarded call falls outside it. The same pattern repeats in every
			// fixed-arity callback below.
			ToLuaProfile.AddProfileBeginSample("l2c:Reset");
			// Slot 1 holds the receiver, so a method with no parameters still expects exactly one
			// value, as from mo:Reset(). A dot-form call with no object, MoveableObject.Reset(),
			// leaves zero values and fails this check.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Reset");
			// CheckObject checks that slot 1 holds a MoveableObject before the cast is applied.
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			obj.Reset();
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch (Exception e)
		{
			// The exception is converted here so that it does not unwind through native Lua
			// frames. Lua sees it as an error raised by this call, and every catch below follows
			// the same rule.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotateCallback(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetRotateCallback");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetRotateCallback");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// CheckDelegate turns the Lua function in slot 2 into an Action<int>, which lets
			// MoveableObject later call back into Lua with an integer. The delegate type must keep
			// matching the parameter type of MoveableObject.SetRotateCallback.
			System.Action<int> arg0 = (System.Action<int>)ToLua.CheckDelegate<System.Action<int>>(L, 2);
			obj.SetRotateCallback(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetMoveCallback(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMoveCallback");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetMoveCallback");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// This is the same conversion as in SetRotateCallback, so the Lua function here must
			// also accept a single integer argument.
			System.Action<int> arg0 = (System.Action<int>)ToLua.CheckDelegate<System.Action<int>>(L, 2);
			obj.SetMoveCallback(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetOffset(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetOffset");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetOffset");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// Slot 2 must hold a Lua Vector3 value, which is read into a UnityEngine.Vector3
			// before the offset is applied.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.SetOffset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetOffsetY(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetOffsetY");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetOffsetY");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// The result is pushed as a Lua number, and the returned 1 tells Lua to take that
			// single pushed value as the call's result.
			var o = obj.GetOffsetY();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetOffset(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetOffset");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetOffset");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			var o = obj.GetOffset();
			// Push chooses its conversion from the static type of o, which is whatever GetOffset
			// returns. The pushed value becomes the one result reported by the return of 1.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetPosition(System.IntPtr L)
	{
		try
		{
			// Overloads are told apart only by stack size, receiver included. mo:SetPosition(v)
			// leaves 2 values and takes the Vector3 branch, while mo:SetPosition(1, 2, 3) leaves 4
			// and takes the three-float branch. Three or five values match neither branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				obj.SetPosition(arg0);
				return 0;
			}
			else if (count == 4)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				// luaL_checknumber raises a Lua error for a non-number. The double it returns is
				// narrowed to float, so 0.1 becomes the nearest float, about 0.100000001.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.SetPosition(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Any count that matched no overload lands here and is raised as a Lua error
				// naming the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.SetPosition");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetRotation(System.IntPtr L)
	{
		try
		{
			// The choice works as in SetPosition: 2 values mean a Quaternion in slot 2, and 4
			// values mean three separate numbers.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				// Passing a Vector3 instead still leaves only 2 values, so it takes this
				// Quaternion branch rather than the three-number one.
				UnityEngine.Quaternion arg0 = ToLua.ToQuaternion(L, 2);
				obj.SetRotation(arg0);
				return 0;
			}
			else if (count == 4)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.SetRotation(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.SetRotation");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RotateTo(System.IntPtr L)
	{
		try
		{
			// With 3 values the call is receiver, Vector3 and one number; with 5 it is receiver
			// and four numbers. For example, mo:RotateTo(v, 0.5) takes the first branch and
			// mo:RotateTo(1, 2, 3, 0.5) takes the second.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				// The trailing number is read separately from the vector, and a non-number in slot
				// 3 raises a Lua error before RotateTo runs.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.RotateTo(arg0, arg1);
				return 0;
			}
			else if (count == 5)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.RotateTo(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.RotateTo");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopRotate(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopRotate");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopRotate");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			obj.StopRotate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int MoveTo(System.IntPtr L)
	{
		try
		{
			// This mirrors RotateTo: 3 values select the Vector3 overload and 5 select four
			// separate numbers. Four values, such as three coordinates without the final number,
			// match neither branch and raise the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.MoveTo(arg0, arg1);
				return 0;
			}
			else if (count == 5)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.MoveTo(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.MoveTo");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopMove(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopMove");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopMove");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			obj.StopMove();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Height(System.IntPtr L)
	{
		try
		{
			// Both overloads return a value, so each branch pushes one number and returns 1. With
			// 2 values only the integer is passed; with 3 values a Vector3 follows it in slot 3.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				// The (int) cast truncates toward zero, so 2.9 from Lua becomes 2 and -2.9 becomes
				// -2, with no rounding.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				var o = obj.Height(arg0);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else if (count == 3)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				var o = obj.Height(arg0, arg1);
				LuaDLL.lua_pushnumber(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.Height");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetEnterWaterCallBack(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetEnterWaterCallBack");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetEnterWaterCallBack");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// The Lua function in slot 2 becomes an Action<bool>, and MoveableObject supplies the
			// bool whenever it invokes the callback.
			System.Action<bool> arg0 = (System.Action<bool>)ToLua.CheckDelegate<System.Action<bool>>(L, 2);
			obj.SetEnterWaterCallBack(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Jump(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Jump");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Jump");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// ToVarObject accepts any Lua value and passes it on as a plain object, so no argument
			// type is enforced at this layer; any check falls to Jump.
			object arg0 = ToLua.ToVarObject(L, 2);
			obj.Jump(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SimpleJump(System.IntPtr L)
	{
		try
		{
			// Three values call the two-argument overload. Four values add slot 4, which
			// luaL_checkboolean requires to be a real boolean, so nil or 0 raise an error instead
			// of counting as false.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				// The second argument is read the same untyped way as in Jump, so both branches
				// pass any Lua value through unchanged.
				object arg0 = ToLua.ToVarObject(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				obj.SimpleJump(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				object arg0 = ToLua.ToVarObject(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.SimpleJump(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.SimpleJump");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ForceLanding(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ForceLanding");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ForceLanding");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			obj.ForceLanding();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StopQinggong(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopQinggong");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopQinggong");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			obj.StopQinggong();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AdjustMoveMent(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:AdjustMoveMent");
			// Exactly three values are required: the receiver and two numbers, each narrowed from
			// double to float.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:AdjustMoveMent");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.AdjustMoveMent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetQingGongTarget(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetQingGongTarget");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetQingGongTarget");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.SetQingGongTarget(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetGravityMultiplier(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetGravityMultiplier");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetGravityMultiplier");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// Apart from narrowing to float, the number is passed through as given. No range check
			// is made here, so zero or negative values reach MoveableObject unchanged.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetGravityMultiplier(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetGridFindWay(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetGridFindWay");
			// This is a static member, so Lua calls it in dot form,
			// MoveableObject.SetGridFindWay(g). The count is therefore 1, and slot 1 holds the
			// GridFindWay instead of a receiver.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:SetGridFindWay");
			GridFindWay arg0 = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			// The call goes to the class rather than an instance, so the value set here is shared
			// by every MoveableObject.
			MoveableObject.SetGridFindWay(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLogicMap(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetLogicMap");
			// This is also static, so all four values on the stack are arguments, read from slots
			// 1 to 4 with no receiver in front.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:SetLogicMap");
			// Each number is truncated to int, so 10.5 becomes 10 and -0.5 becomes 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			MoveableObject.SetLogicMap(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetDrag(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetDrag");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetDrag");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// The drag value is narrowed to float the same way as the other numeric arguments,
			// with no range check at this layer.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int JumpFormAir(System.IntPtr L)
	{
		try
		{
			// Four values are receiver, number, Vector3 and an untyped value; five values add a
			// trailing number. Slots 2 to 4 are read the same way in both branches, so only slot 5
			// separates the overloads.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				// Slot 4 is passed through as an object of whatever type the Lua value maps to,
				// with no type required.
				object arg2 = ToLua.ToVarObject(L, 4);
				obj.JumpFormAir(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
				ToLua.IsNull(obj);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
				object arg2 = ToLua.ToVarObject(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.JumpFormAir(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MoveableObject.JumpFormAir");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsKeepGroundH(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsKeepGroundH");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsKeepGroundH");
			var obj = (MoveableObject)ToLua.CheckObject(L, 1, typeof(MoveableObject));
			ToLua.IsNull(obj);
			// Slot 2 must be a boolean; as with SimpleJump, nil or a number raises an error here.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsKeepGroundH(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isWalkFree(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver, which may still be
		// null, to toluaL_exception along with a nil-index message naming the property.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.isWalkFree");
			// Property callbacks fetch slot 1 with ToObject rather than CheckObject. A value of
			// another type therefore shows up at the cast two lines down, as an exception handled
			// by the catch.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.isWalkFree;
			LuaDLL.lua_pushboolean(L, ret);
			// In getters and setters, unlike the method callbacks, the profile sample also covers
			// the field read and the push.
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.isWalkFree");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isWalkFree on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_enableQingGong(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.enableQingGong");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.enableQingGong;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.enableQingGong");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enableQingGong on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_checkBuilding(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.checkBuilding");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.checkBuilding;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.checkBuilding");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index checkBuilding on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsOnGround(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.IsOnGround");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			// Only this getter exists for IsOnGround, which matches the null setter given to
			// RegVar in Register.
			var ret = obj.IsOnGround;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.IsOnGround");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsOnGround on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_JumpHorizonSpeed(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.JumpHorizonSpeed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.JumpHorizonSpeed;
			// The float widens to a Lua number without loss, so the value scripts read is exactly
			// the stored one.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.JumpHorizonSpeed");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index JumpHorizonSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsFly(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.IsFly");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			// The boolean is pushed as a Lua boolean, and the 1 returned makes it the single value
			// of the property read.
			var ret = obj.IsFly;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.IsFly");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsFly on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_CheckWater(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.CheckWater");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.CheckWater;
			LuaDLL.lua_pushboolean(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.CheckWater");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckWater on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_WaterHeight(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get MoveableObject.WaterHeight");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			var ret = obj.WaterHeight;
			// As with JumpHorizonSpeed, the stored float is widened to a Lua number without loss.
			LuaDLL.lua_pushnumber(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get MoveableObject.WaterHeight");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index WaterHeight on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isWalkFree(System.IntPtr L)
	{
		// Setters get the receiver in slot 1 and the assigned value in slot 2, as an assignment
		// such as mo.isWalkFree = true supplies them.
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject isWalkFree");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			bool v;
			// Only a Lua boolean is accepted, so assigning nil or 0 raises an error instead of
			// being coerced to false.
			v = LuaDLL.luaL_checkboolean(L, 2);
			obj.isWalkFree = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject isWalkFree");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isWalkFree on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_enableQingGong(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject enableQingGong");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			bool v;
			// As in the other boolean setters, a non-boolean in slot 2 raises an error before the
			// field is touched.
			v = LuaDLL.luaL_checkboolean(L, 2);
			obj.enableQingGong = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject enableQingGong");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enableQingGong on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_checkBuilding(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject checkBuilding");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			bool v;
			v = LuaDLL.luaL_checkboolean(L, 2);
			obj.checkBuilding = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject checkBuilding");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index checkBuilding on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_JumpHorizonSpeed(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject JumpHorizonSpeed");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			float v;
			// The Lua number is narrowed to float before assignment, so 1.1 is stored as the
			// nearest float.
			v = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.JumpHorizonSpeed = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject JumpHorizonSpeed");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index JumpHorizonSpeed on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsFly(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject IsFly");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			bool v;
			// This callback adds no checks beyond requiring a boolean, so any boolean assignment
			// from Lua reaches IsFly directly.
			v = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsFly = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject IsFly");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsFly on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_CheckWater(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject CheckWater");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			bool v;
			v = LuaDLL.luaL_checkboolean(L, 2);
			obj.CheckWater = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject CheckWater");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckWater on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_WaterHeight(System.IntPtr L)
	{
		object o = null;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set MoveableObject WaterHeight");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			var obj = (MoveableObject)o;

			float v;
			// Any number is accepted and narrowed to float; 3 becomes 3.0f, and no range check is
			// made at this layer.
			v = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.WaterHeight = v;
			ToLuaProfile.AddProfileEndSample("l2c:set MoveableObject WaterHeight");
			return 0;
		}
		catch (Exception e)
		{
			// This catch mirrors the getter's, so a nil receiver on assignment is reported with
			// the same property name.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index WaterHeight on a nil value");
		}
	}
}
