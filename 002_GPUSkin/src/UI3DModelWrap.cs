/*
 * Exposes the UI3DModel component to Lua as a class derived from MonoBehaviour, so scripts can get
 * its target, toggle grey-out and clipping, add or remove objects, and restore a renderer's
 * materials. Register must run on a LuaState before Lua code uses these names. Each entry point
 * then takes the receiver from stack slot 1, checks the other arguments, forwards the call to the
 * component, and turns any C# exception into a Lua error.
 */
using System;

public class UI3DModelWrap
{
	/// <summary>
	/// BeginClass opens the Lua metatable for UI3DModel with MonoBehaviour as its base, so members
	/// not listed here are looked up through the base binding. Every RegFunction must come before
	/// EndClass, which closes the table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UI3DModel), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetTarget", new LuaInterface.LuaCSFunction(GetTarget));
		L.RegFunction("SetIsGrey", new LuaInterface.LuaCSFunction(SetIsGrey));
		L.RegFunction("SetIsSupportClip", new LuaInterface.LuaCSFunction(SetIsSupportClip));
		L.RegFunction("OnAddGameobject", new LuaInterface.LuaCSFunction(OnAddGameobject));
		L.RegFunction("OnRemoveGameObject", new LuaInterface.LuaCSFunction(OnRemoveGameObject));
		L.RegFunction("ResumeMaterialsKeywordsAndRenderQueue", new LuaInterface.LuaCSFunction(ResumeMaterialsKeywordsAndRenderQueue));
		L.EndClass();
	}
	/// <summary>
	/// Lua calls this as model:GetTarget(). The attribute lets the native Lua runtime call this
	/// static method under ahead-of-time compilation. The argument count includes the receiver, so
	/// exactly one value is required. One result, the GameObject, is left on the stack, which is
	/// why it returns 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetTarget(IntPtr L)
	{
		try
		{
			// The profiler sample closes right after the count check, so it times only that check
			// and not the call on the component.
			ToLuaProfile.AddProfileBeginSample("l2c:GetTarget");
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetTarget");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.GameObject o = obj.GetTarget();
			LuaInterface.ToLua.PushSealed<UnityEngine.GameObject>(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			// Any exception is raised as a Lua error for the calling script, including a wrong
			// argument count or a receiver that is not a UI3DModel.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	/// <summary>
	/// Lua calls this as model:SetIsGrey(flag), which is two values counting the receiver.
	/// luaL_checkboolean accepts only a Lua boolean, so nil or 0 raises an error instead of
	/// counting as false. It returns 0 because nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsGrey(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsGrey");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsGrey");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			bool isGrey = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsGrey(isGrey);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetIsSupportClip(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsSupportClip");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsSupportClip");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			bool isSupportClip = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsSupportClip(isSupportClip);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	/// <summary>
	/// The non-generic CheckObject raises a Lua error when slot 2 holds something other than a
	/// GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnAddGameobject(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnAddGameobject");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnAddGameobject");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.OnAddGameobject(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnRemoveGameObject(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnRemoveGameObject");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnRemoveGameObject");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.OnRemoveGameObject(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ResumeMaterialsKeywordsAndRenderQueue(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResumeMaterialsKeywordsAndRenderQueue");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ResumeMaterialsKeywordsAndRenderQueue");
			UI3DModel obj = (UI3DModel)LuaInterface.ToLua.CheckObject<UI3DModel>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Slot 2 must hold a Renderer, and nothing is returned to Lua.
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)LuaInterface.ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			obj.ResumeMaterialsKeywordsAndRenderQueue(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
