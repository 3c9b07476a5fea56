/// <summary>
/// Lets Lua scripts force an immediate layout rebuild of a RectTransform and read a
/// LayoutRebuilder's transform, hash code, equality and string form. Register binds each static
/// callback to a Lua name between BeginClass and EndClass. Each callback reads its arguments from
/// the Lua stack starting at index 1, calls the Unity member, pushes any result and returns how
/// many values it pushed. Exceptions go to toluaL_exception.
/// </summary>
public class UnityEngine_UI_LayoutRebuilderWrap
{
	/// <summary>
	/// transform is given a null setter, so scripts get only a getter for it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.LayoutRebuilder), typeof(System.Object), null);
		L.RegFunction("ForceRebuildLayoutImmediate", new LuaInterface.LuaCSFunction(ForceRebuildLayoutImmediate));
		L.RegFunction("GetHashCode", new LuaInterface.LuaCSFunction(GetHashCode));
		L.RegFunction("Equals", new LuaInterface.LuaCSFunction(Equals));
		L.RegFunction("ToString", new LuaInterface.LuaCSFunction(ToString));
		L.RegVar("transform", new LuaInterface.LuaCSFunction(get_transform), null);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native callback target, which ahead-of-time compiled platforms need
	/// for calls coming from the Lua runtime.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ForceRebuildLayoutImmediate(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ForceRebuildLayoutImmediate");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The sample closes right after the count check, so the argument lookup and the
			// rebuild itself fall outside the measured span.
			ToLuaProfile.AddProfileEndSample("l2c:ForceRebuildLayoutImmediate");
			// This is a static call, so index 1 holds the RectTransform itself rather than a self
			// object.
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetHashCode(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetHashCode");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetHashCode");
			UnityEngine.UI.LayoutRebuilder obj = (UnityEngine.UI.LayoutRebuilder)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LayoutRebuilder>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Int32 __cl_gen_ret = obj.GetHashCode();
			LuaInterface.LuaDLL.lua_pushinteger(L, __cl_gen_ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Equals(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Equals");
			// Index 1 is the rebuilder and index 2 is the value to compare.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Equals");
			UnityEngine.UI.LayoutRebuilder obj = (UnityEngine.UI.LayoutRebuilder)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LayoutRebuilder>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.Object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			// With a null obj the result is true only if the other value is also null: nil against
			// nil gives true, and nil against an object gives false.
			System.Boolean __cl_gen_ret = obj != null ? obj.Equals(arg0) : arg0 == null;
			LuaInterface.LuaDLL.lua_pushboolean(L, __cl_gen_ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ToString(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ToString");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ToString");
			UnityEngine.UI.LayoutRebuilder obj = (UnityEngine.UI.LayoutRebuilder)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LayoutRebuilder>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			System.String __cl_gen_ret = obj.ToString();
			LuaInterface.LuaDLL.lua_pushstring(L, __cl_gen_ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_transform(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.LayoutRebuilder.transform");
			// ToObject does no type check here, so a wrong type fails at the cast below and is
			// handled by the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.UI.LayoutRebuilder self = (UnityEngine.UI.LayoutRebuilder)o;
			UnityEngine.Transform ret = self.transform;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.LayoutRebuilder.transform");
			return 1;
		}
		catch (System.Exception e)
		{
			// Passes the value read from the stack, which is still null if reading failed, with a
			// message naming transform for the nil-receiver case.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index transform on a nil value");
		}
	}
}
