/*
 * Exposes a GridFindWay instance to Lua scripts through tolua. Register builds a Lua class table
 * that maps each script-visible name to a static callback here. Each callback reads its arguments
 * off the Lua stack, casts numbers to Int32, calls the matching instance method, pushes the
 * results back and returns how many it pushed. Methods with several overloads pick one by the
 * stack height from lua_gettop, and C# out parameters become extra Lua return values. Exceptions
 * thrown inside a callback are caught and turned into Lua errors by toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own; all state lives in the GridFindWay object passed as the first Lua
/// argument of each instance call.
/// </summary>
public class GridFindWayWrap {
	/// <summary>
	/// The string given to each RegFunction is the name Lua code uses, so renaming one changes the
	/// script-side API even if the C# method keeps its name.
	/// </summary>
	public static void Register(LuaState L) {
		// Opens the class table with System.Object as the base type; every RegFunction and RegVar
		// below goes into this table until EndClass closes it.
		L.BeginClass(typeof(GridFindWay), typeof(System.Object), null);
		L.RegFunction("LoadData", LoadData);
		L.RegFunction("FindWay", FindWay);
		L.RegFunction("GenerateInflexPoints", GenerateInflexPoints);
		L.RegFunction("GetPathLenth", GetPathLenth);
		L.RegFunction("GetPathPoint", GetPathPoint);
		L.RegFunction("IsWaterWay", IsWaterWay);
		L.RegFunction("IsBlock", IsBlock);
		L.RegFunction("IsInSafeArea", IsInSafeArea);
		L.RegFunction("IsHighArea", IsHighArea);
		L.RegFunction("GetTargetXY", GetTargetXY);
		L.RegFunction("GetLineEndXY", GetLineEndXY);
		L.RegFunction("GetLineEndXY2", GetLineEndXY2);
		L.RegFunction("IsWayLine", IsWayLine);
		L.RegFunction("SetBlock", SetBlock);
		L.RegFunction("RevertBlock", RevertBlock);
		L.RegFunction("IsWaterRipple", IsWaterRipple);
		L.RegFunction("FindNearestValidPoint", FindNearestValidPoint);
		// Lua builds instances with GridFindWay.New(a, b, c), which is routed to
		// _CreateGridFindWay rather than to a method called New.
		L.RegFunction("New", _CreateGridFindWay);
		// A null setter makes Width read-only from Lua; only get_Width is bound.
		L.RegVar("Width", get_Width, null);
		// Height is likewise read-only, backed by get_Height.
		L.RegVar("Height", get_Height, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as callable from native code, which ahead-of-time compiled
	/// Mono and IL2CPP builds need for a delegate handed to the Lua C library.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGridFindWay(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:_Create GridFindWay");
			// New is called on the class, not on an instance, so no self sits on the stack and the
			// count is just the user arguments.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3) {
				// luaL_checknumber raises a Lua error if the slot is not a number; the cast to int
				// truncates toward zero, so 3.7 becomes 3 and -2.5 becomes -2.
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				GridFindWay obj = new GridFindWay(arg0, arg1, arg2);
				// Pushes the new object to Lua; the 1 returned below tells Lua that one result is
				// on the stack.
				ToLua.PushSealed(L, obj);
				// The end sample is reached only on success; an exception jumps to the catch and
				// skips it.
				ToLuaProfile.AddProfileEndSample("l2c:_Create GridFindWay");
				return 1;
			}
		
			// Any count other than 3, including a call with no arguments, ends here with a Lua
			// error naming GridFindWay.New.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GridFindWay.New");
		}
		catch(Exception e) {
			// Converts the C# exception into a Lua error so it does not unwind through native Lua
			// frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadData(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:LoadData");
			// The count includes the instance at index 1, so 5 means self plus four arguments, as
			// in obj:LoadData(a, b, s, c).
			ToLua.CheckArgsCount(L, 5);
			// The profiler sample closes here, so it spans only the count check and not the
			// LoadData call below.
			ToLuaProfile.AddProfileEndSample("l2c:LoadData");
			// CheckObject raises a Lua error if slot 1 does not hold a GridFindWay.
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.String arg2 = ToLua.CheckString(L, 4);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			obj.LoadData(arg0,arg1,arg2,arg3);
			// Nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindWay(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Stack height chooses the overload: 5 is self plus four ints, 6 adds one boolean and
			// 7 adds two; the overloads differ only in these trailing booleans.
			if (count == 5) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool o = obj.FindWay(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				// luaL_checkboolean raises a Lua error unless the slot holds a boolean, so nil or
				// 0 passed for the flag fails instead of being read as false.
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool o = obj.FindWay(arg0,arg1,arg2,arg3,arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 7) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				bool o = obj.FindWay(arg0,arg1,arg2,arg3,arg4,arg5);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
		
			// Any other count, such as 4 or 8, ends here with a Lua error instead of ignoring
			// extra or missing arguments.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.FindWay");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenerateInflexPoints(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:GenerateInflexPoints");
			// Self plus one integer argument.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GenerateInflexPoints");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.GenerateInflexPoints(arg0);
			// Nothing is pushed back; the call is made only for its effect on obj.
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPathLenth(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:GetPathLenth");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetPathLenth");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 o = obj.GetPathLenth();
			// The Int32 result is pushed as a Lua integer, one value.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPathPoint(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:GetPathPoint");
			// Four slots: self, the index and two placeholders standing for the out parameters;
			// the placeholders are never read, but the count check requires them, as in
			// obj:GetPathPoint(i, nil, nil).
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:GetPathPoint");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1;
			System.Int32 arg2;
			// The two out values are pushed in declaration order, so a script reads them as local
			// x, y = obj:GetPathPoint(i, nil, nil).
			obj.GetPathPoint(arg0,out arg1,out arg2);
			LuaDLL.lua_pushinteger(L, arg1);
			LuaDLL.lua_pushinteger(L, arg2);
			return 2;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWaterWay(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:IsWaterWay");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:IsWaterWay");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.IsWaterWay(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsBlock(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Overloads by height: 3 is self plus x and y, 4 adds one boolean, 5 adds two.
			if (count == 3) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool o = obj.IsBlock(arg0,arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool o = obj.IsBlock(arg0,arg1,arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 5) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				bool o = obj.IsBlock(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.IsBlock");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsInSafeArea(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:IsInSafeArea");
			// A single signature of self plus two ints; unlike IsBlock, any extra argument is an
			// error.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:IsInSafeArea");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.IsInSafeArea(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsHighArea(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:IsHighArea");
			// Same two-int shape as IsInSafeArea, with a boolean result.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:IsHighArea");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.IsHighArea(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTargetXY(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:GetTargetXY");
			// Nine slots: self, five int inputs at 2 to 6 and three placeholders at 7 to 9 for the
			// out parameters, which are not read.
			ToLua.CheckArgsCount(L, 9);
			ToLuaProfile.AddProfileEndSample("l2c:GetTargetXY");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg5;
			System.Int32 arg6;
			System.Int32 arg7;
			// The three out values are pushed in declaration order and returned to Lua as three
			// results.
			obj.GetTargetXY(arg0,arg1,arg2,arg3,arg4,out arg5,out arg6,out arg7);
			LuaDLL.lua_pushinteger(L, arg5);
			LuaDLL.lua_pushinteger(L, arg6);
			LuaDLL.lua_pushinteger(L, arg7);
			return 3;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLineEndXY(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Heights 7, 8 and 9 each hold self, four ints and two placeholder slots at 6 and 7
			// for the out values; 8 and 9 add one or two booleans after them.
			if (count == 7) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				obj.GetLineEndXY(arg0,arg1,arg2,arg3,out arg4,out arg5);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
			else if (count == 8) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				// The boolean comes from slot 8, skipping the placeholders at 6 and 7; a call
				// looks like obj:GetLineEndXY(x0, y0, x1, y1, nil, nil, true).
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				obj.GetLineEndXY(arg0,arg1,arg2,arg3,out arg4,out arg5,arg6);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
			else if (count == 9) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				// The second boolean sits in slot 9, the last one.
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.GetLineEndXY(arg0,arg1,arg2,arg3,out arg4,out arg5,arg6,arg7);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.GetLineEndXY");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLineEndXY2(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Same stack layout as GetLineEndXY: placeholders at 6 and 7 and optional booleans at
			// 8 and 9.
			if (count == 7) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				obj.GetLineEndXY2(arg0,arg1,arg2,arg3,out arg4,out arg5);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
			else if (count == 8) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				// As in GetLineEndXY, slots 6 and 7 are skipped.
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				obj.GetLineEndXY2(arg0,arg1,arg2,arg3,out arg4,out arg5,arg6);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
			else if (count == 9) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 arg4;
				System.Int32 arg5;
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.GetLineEndXY2(arg0,arg1,arg2,arg3,out arg4,out arg5,arg6,arg7);
				LuaDLL.lua_pushinteger(L, arg4);
				LuaDLL.lua_pushinteger(L, arg5);
				return 2;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.GetLineEndXY2");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWayLine(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Like FindWay, 5 is self plus four ints and 6 and 7 add trailing booleans; with no
			// out parameters there are no placeholder slots.
			if (count == 5) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool o = obj.IsWayLine(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool o = obj.IsWayLine(arg0,arg1,arg2,arg3,arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 7) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				bool o = obj.IsWayLine(arg0,arg1,arg2,arg3,arg4,arg5);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.IsWayLine");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBlock(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Count 3 is self plus x and y; count 4 adds a third int, not a boolean.
			if (count == 3) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				obj.SetBlock(arg0,arg1);
				return 0;
			}
			else if (count == 4) {
				GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
				ToLua.IsNull(obj);
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				obj.SetBlock(arg0,arg1,arg2);
				return 0;
			}
		
			// Any other count, including a boolean in place of the third int at height 4 or any
			// height above 4, ends here with a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GridFindWay.SetBlock");
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RevertBlock(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:RevertBlock");
			// Only the two-int form exists; there is no counterpart to SetBlock's third argument.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:RevertBlock");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.RevertBlock(arg0,arg1);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsWaterRipple(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:IsWaterRipple");
			// Self plus two ints; the boolean result is pushed as one value.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:IsWaterRipple");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.IsWaterRipple(arg0,arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindNearestValidPoint(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:FindNearestValidPoint");
			// Six slots: self, three ints at 2 to 4 and two placeholders at 5 and 6 for the out
			// coordinates.
			ToLua.CheckArgsCount(L, 6);
			ToLuaProfile.AddProfileEndSample("l2c:FindNearestValidPoint");
			GridFindWay obj = (GridFindWay)ToLua.CheckObject(L, 1, typeof(GridFindWay));
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3;
			System.Int32 arg4;
			// The outputs are pushed as two Lua integers, read as local x, y =
			// obj:FindNearestValidPoint(a, b, c, nil, nil).
			obj.FindNearestValidPoint(arg0,arg1,arg2,out arg3,out arg4);
			LuaDLL.lua_pushinteger(L, arg3);
			LuaDLL.lua_pushinteger(L, arg4);
			return 2;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Width(IntPtr L) {
		// Declared outside the try so the catch can hand whatever was read from slot 1 to
		// toluaL_exception together with the nil-index message.
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get GridFindWay.Width");
			// ToObject reads slot 1 without a type check; a value of another type fails at the
			// cast below, and that exception is caught as well.
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Int32 ret = ((GridFindWay)o).Width;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get GridFindWay.Width");
			return 1;
		}
		catch(Exception e) {
			// Passes o with a message aimed at the case where the receiver is nil, so the script
			// sees an index error on Width.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Width on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Height(IntPtr L) {
		// Mirrors get_Width, reading Height instead.
		object o = null;
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get GridFindWay.Height");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			System.Int32 ret = ((GridFindWay)o).Height;
			LuaDLL.lua_pushinteger(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get GridFindWay.Height");
			return 1;
		}
		catch(Exception e) {
			// Same reporting as get_Width, with the message naming Height.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Height on a nil value");
		}
	}
}
