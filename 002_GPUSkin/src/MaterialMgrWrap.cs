/*
 * Registers MaterialMgr with Lua as a class derived from SrpEngine.Singleton<MaterialMgr> and
 * binds six instance methods. Every binding follows the same path: check the exact argument count,
 * then read the MaterialMgr instance from slot 1, so Lua must call with a colon or pass the
 * instance first. It then reads any renderer and keyword string from slots 2 and 3, calls the C#
 * method and pushes its result. Void methods return 0 and value-returning ones return 1, the count
 * of Lua results.
 */
using System;
using LuaInterface;

public class MaterialMgrWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MaterialMgr), typeof(SrpEngine.Singleton<MaterialMgr>), null);
		L.RegFunction("OnGameStop", new LuaCSFunction(MaterialMgrWrap.OnGameStop));
		L.RegFunction("Update", new LuaCSFunction(MaterialMgrWrap.Update));
		L.RegFunction("GetSharedKeywordClonedMaterial", new LuaCSFunction(MaterialMgrWrap.GetSharedKeywordClonedMaterial));
		L.RegFunction("GetSharedKeywordClonedMaterials", new LuaCSFunction(MaterialMgrWrap.GetSharedKeywordClonedMaterials));
		L.RegFunction("GetClonedMaterials", new LuaCSFunction(MaterialMgrWrap.GetClonedMaterials));
		L.RegFunction("ResumeSharedMaterials", new LuaCSFunction(MaterialMgrWrap.ResumeSharedMaterials));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnGameStop(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			// One argument means only the instance, so a call with extra or missing arguments
			// raises a Lua error through the catch.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			materialMgr.OnGameStop();
			result = 0;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the caught exception into a Lua error, and its return is
			// passed back as this function's result; the same pattern ends every binding below.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Update(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Update");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Update");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			// Update is only forwarded here; how often it runs depends on whichever Lua code calls
			// it.
			materialMgr.Update();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSharedKeywordClonedMaterial(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSharedKeywordClonedMaterial");
			// Three slots are expected, in order: the instance, a Renderer, and the keyword
			// string.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:GetSharedKeywordClonedMaterial");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			UnityEngine.Renderer renderer = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			string text = ToLua.CheckString(L, 3);
			// The Renderer and string go to MaterialMgr unchanged, and the single Material it
			// returns is pushed as one Lua value.
			UnityEngine.Material sharedKeywordClonedMaterial = materialMgr.GetSharedKeywordClonedMaterial(renderer, text);
			ToLua.Push(L, sharedKeywordClonedMaterial);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSharedKeywordClonedMaterials(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSharedKeywordClonedMaterials");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:GetSharedKeywordClonedMaterials");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			UnityEngine.Renderer renderer = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			string text = ToLua.CheckString(L, 3);
			UnityEngine.Material[] sharedKeywordClonedMaterials = materialMgr.GetSharedKeywordClonedMaterials(renderer, text);
			// The array is handed to Lua as one value, so the binding still reports one result.
			ToLua.Push(L, sharedKeywordClonedMaterials);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClonedMaterials(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetClonedMaterials");
			// Two slots are expected: the instance and the Renderer whose materials are requested.
			// No keyword string is taken.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetClonedMaterials");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			UnityEngine.Renderer renderer = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			UnityEngine.Material[] clonedMaterials = materialMgr.GetClonedMaterials(renderer);
			ToLua.Push(L, clonedMaterials);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ResumeSharedMaterials(IntPtr L)
	{
		int result;
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResumeSharedMaterials");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ResumeSharedMaterials");
			MaterialMgr materialMgr = (MaterialMgr)ToLua.CheckObject<MaterialMgr>(L, 1);
			ToLua.IsNull(materialMgr);
			UnityEngine.Renderer renderer = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			materialMgr.ResumeSharedMaterials(renderer);
			// The 0 tells Lua nothing was pushed, matching the void ResumeSharedMaterials call.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
