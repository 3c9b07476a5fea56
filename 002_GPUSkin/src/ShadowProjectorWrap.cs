/*
 * Lets Lua point a ShadowProjector component at a Transform by calling its SetTarget instance
 * method.
 */
using System;
using LuaInterface;

public class ShadowProjectorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ShadowProjector), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetTarget", new LuaCSFunction(SetTarget));
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTarget(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetTarget");
			// Expects two arguments: the projector as receiver in slot 1 and the Transform in slot
			// 2, as in proj:SetTarget(t).
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetTarget");
			ShadowProjector obj = (ShadowProjector)ToLua.CheckObject<ShadowProjector>(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.SetTarget(arg0);
			// Nothing is pushed, so Lua receives no return value.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
