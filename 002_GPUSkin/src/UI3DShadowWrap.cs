/*
 * Exposes UI3DShadow to Lua as shadow:SetTarget(transform). The receiver and one Transform are
 * required, the Transform is type-checked before it is handed on, and nothing is returned.
 */
using System;

public class UI3DShadowWrap
{
	/// <summary>
	/// Only SetTarget is registered here; other members come through the MonoBehaviour base
	/// binding.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UI3DShadow), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetTarget", new LuaInterface.LuaCSFunction(SetTarget));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetTarget(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetTarget");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetTarget");
			UI3DShadow obj = (UI3DShadow)LuaInterface.ToLua.CheckObject<UI3DShadow>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.SetTarget(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
