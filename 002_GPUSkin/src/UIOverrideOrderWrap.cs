/// <summary>
/// Gives Lua two methods on UIOverrideOrder: one returns a GameObject, and the other calls
/// ResetRootCanvas. Each callback first checks that only the component itself was passed, reads it
/// from stack index 1, calls the method and reports exceptions as Lua errors.
/// </summary>
public class UIOverrideOrderWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIOverrideOrder), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetTarget", new LuaInterface.LuaCSFunction(GetTarget));
		L.RegFunction("ResetRootCanvas", new LuaInterface.LuaCSFunction(ResetRootCanvas));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetTarget(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetTarget");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetTarget");
			UIOverrideOrder obj = (UIOverrideOrder)LuaInterface.ToLua.CheckObject<UIOverrideOrder>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.GameObject o = obj.GetTarget();
			// GameObject is a sealed class, so PushSealed can push it without looking up a more
			// derived type; one result is returned.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetRootCanvas(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResetRootCanvas");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ResetRootCanvas");
			UIOverrideOrder obj = (UIOverrideOrder)LuaInterface.ToLua.CheckObject<UIOverrideOrder>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.ResetRootCanvas();
			// ResetRootCanvas returns nothing, so no values are pushed.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
