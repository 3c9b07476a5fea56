/// <summary>
/// Lets Lua read and change whether a UIGrey component is grey through two methods that Register
/// adds to its class. Both callbacks take the component at stack index 1, as a colon call passes
/// it, check the exact argument count first, and turn exceptions into Lua errors.
/// </summary>
public class UIGreyWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIGrey), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetIsGrey", new LuaInterface.LuaCSFunction(GetIsGrey));
		L.RegFunction("SetIsGrey", new LuaInterface.LuaCSFunction(SetIsGrey));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetIsGrey(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetIsGrey");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetIsGrey");
			UIGrey obj = (UIGrey)LuaInterface.ToLua.CheckObject<UIGrey>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			bool o = obj.GetIsGrey();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetIsGrey(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsGrey");
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsGrey");
			UIGrey obj = (UIGrey)LuaInterface.ToLua.CheckObject<UIGrey>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Index 2 must be a boolean and index 3 a Material, so three stack values are needed
			// when the component is counted.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			UnityEngine.Material arg1 = (UnityEngine.Material)LuaInterface.ToLua.CheckObject<UnityEngine.Material>(L, 3);
			obj.SetIsGrey(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
