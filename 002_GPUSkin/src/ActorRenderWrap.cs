/*
 * Exposes ActorRender, a MonoBehaviour, to Lua through tolua. Register builds the class table.
 * Each static callback reads its receiver from stack slot 1 and its arguments from the slots after
 * it, calls the ActorRender member of the same name, and pushes a result when there is one. Every
 * callback returns the count of values it left on the Lua stack and turns any managed exception
 * into a Lua error. SetIsCircleMask and SetIsDisableAllAttachEffects pick an overload by argument
 * count, and the renderList field gets a getter and setter pair.
 */
using System;
using LuaInterface;

public class ActorRenderWrap
{
	/// <summary>
	/// Run once per LuaState before any Lua code touches ActorRender. Every RegFunction and RegVar
	/// must sit between BeginClass, which opens the class table with MonoBehaviour as its base
	/// type, and EndClass, which closes it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ActorRender), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Clear", Clear);
		L.RegFunction("GetRenderList", GetRenderList);
		L.RegFunction("GetSkinnedMeshRenderers", GetSkinnedMeshRenderers);
		L.RegFunction("SetSkinQuality", SetSkinQuality);
		L.RegFunction("SetIsUseLODCulling", SetIsUseLODCulling);
		L.RegFunction("SetUseMeshLODLevel", SetUseMeshLODLevel);
		L.RegFunction("SetUseMaterialLODLevel", SetUseMaterialLODLevel);
		L.RegFunction("SetMaterialQuality", SetMaterialQuality);
		L.RegFunction("SetRenderOverrideMaterial", SetRenderOverrideMaterial);
		L.RegFunction("SetIsMainRole", SetIsMainRole);
		L.RegFunction("PreActiveAnimationClip", PreActiveAnimationClip);
		L.RegFunction("SetIsGray", SetIsGray);
		L.RegFunction("SetIsMultiColor", SetIsMultiColor);
		L.RegFunction("SetIsCircleMask", SetIsCircleMask);
		L.RegFunction("SetIsCastShadow", SetIsCastShadow);
		L.RegFunction("SetIsDisableAllAttachEffects", SetIsDisableAllAttachEffects);
		L.RegFunction("SetMainTexture", SetMainTexture);
		L.RegFunction("ResetMainTexture", ResetMainTexture);
		L.RegFunction("StopAllRenderEffects", StopAllRenderEffects);
		L.RegFunction("PlayDissolveEffect", PlayDissolveEffect);
		L.RegFunction("PlayFadeEffect", PlayFadeEffect);
		L.RegFunction("PlayBlinkEffect", PlayBlinkEffect);
		L.RegFunction("SetIsShowWaterReflection", SetIsShowWaterReflection);
		// Registered as a variable rather than a function, so Lua reads and writes obj.renderList
		// with field syntax and get_renderList or set_renderList runs.
		L.RegVar("renderList", get_renderList, set_renderList);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a callback that native Lua code may invoke, which
	/// ahead-of-time builds need. Every callback here carries it and keeps the LuaCSFunction
	/// signature of one stack pointer in and a result count out.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			// The count includes the receiver, so obj:Clear() from Lua gives exactly one value,
			// obj in slot 1.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			// Raises a Lua argument error if slot 1 does not hold an ActorRender.
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			obj.Clear();
			// Zero tells Lua that nothing was pushed, so the Lua call returns no values.
			return 0;
		}
		catch (Exception e)
		{
			// Catching here keeps a managed exception from unwinding into native Lua code;
			// toluaL_exception reports it to Lua as an error and its result is what the callback
			// returns.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRenderList(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetRenderList");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetRenderList");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			System.Collections.Generic.List<ActorRender.RenderItem> o = obj.GetRenderList();
			// PushSealed places the list on the stack, and the return of 1 tells Lua that one
			// value was pushed.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSkinnedMeshRenderers(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetSkinnedMeshRenderers");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetSkinnedMeshRenderers");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.SkinnedMeshRenderer[] o = obj.GetSkinnedMeshRenderers();
			// The SkinnedMeshRenderer array is pushed with the general Push, so Lua gets one
			// return value.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSkinQuality(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetSkinQuality");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetSkinQuality");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// The enum is read through the non-generic CheckObject with its runtime type, then
			// unboxed by the cast.
			UnityEngine.SkinQuality arg0 = (UnityEngine.SkinQuality)ToLua.CheckObject(L, 2, typeof(UnityEngine.SkinQuality));
			obj.SetSkinQuality(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsUseLODCulling(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsUseLODCulling");
			// Three slots are expected: the receiver, a boolean, and a number.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsUseLODCulling");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// luaL_checkboolean requires a Lua boolean in slot 2 and raises an error for any other
			// type.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Lua numbers arrive as double, and the int cast truncates toward zero, so 2.9 becomes
			// 2 and -1.5 becomes -1. The range is not checked before the cast.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetIsUseLODCulling(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUseMeshLODLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetUseMeshLODLevel");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetUseMeshLODLevel");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Truncated to int the same way, so a level of 1.7 is passed as 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetUseMeshLODLevel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUseMaterialLODLevel(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetUseMaterialLODLevel");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetUseMaterialLODLevel");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Truncated to int, as in SetUseMeshLODLevel.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetUseMaterialLODLevel(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterialQuality(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMaterialQuality");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetMaterialQuality");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Truncated to int, as in the other level setters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetMaterialQuality(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRenderOverrideMaterial(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetRenderOverrideMaterial");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetRenderOverrideMaterial");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold a Material.
			UnityEngine.Material arg0 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 2);
			obj.SetRenderOverrideMaterial(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsMainRole(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsMainRole");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsMainRole");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsMainRole(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreActiveAnimationClip(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PreActiveAnimationClip");
			// Four slots are expected: the receiver, a clip name string, a boolean, and a Lua
			// function.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:PreActiveAnimationClip");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			// CheckDelegate turns the Lua function in slot 4 into a System.Action, which is passed
			// to PreActiveAnimationClip with the other two arguments.
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.PreActiveAnimationClip(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsGray(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsGray");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsGray");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsGray(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsMultiColor(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsMultiColor");
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsMultiColor");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// ToColor reads slot 3 as a Color without a Check call. The count check above makes
			// sure slot 3 exists.
			UnityEngine.Color arg1 = ToLua.ToColor(L, 3);
			obj.SetIsMultiColor(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsCircleMask(IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack, the receiver included.
			// obj:SetIsCircleMask(true) gives 2 and picks the one-argument overload, while
			// obj:SetIsCircleMask(true, v) gives 3 and also passes a Vector4. Unlike the
			// fixed-arity callbacks, this dispatch records no profile sample.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
				ToLua.IsNull(obj);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.SetIsCircleMask(arg0);
				return 0;
			}
			else if (count == 3)
			{
				ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
				ToLua.IsNull(obj);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				// Slot 3 is read as a Vector4.
				UnityEngine.Vector4 arg1 = ToLua.ToVector4(L, 3);
				obj.SetIsCircleMask(arg0, arg1);
				return 0;
			}
			// Any other count, such as 1 or 4, ends here with a Lua error that names the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: ActorRender.SetIsCircleMask");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsCastShadow(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsCastShadow");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsCastShadow");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsCastShadow(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsDisableAllAttachEffects(IntPtr L)
	{
		try
		{
			// The overload is chosen by stack size as in SetIsCircleMask: 2 passes only the
			// boolean, and 3 also passes a number.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
				ToLua.IsNull(obj);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.SetIsDisableAllAttachEffects(arg0);
				return 0;
			}
			else if (count == 3)
			{
				ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
				ToLua.IsNull(obj);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				// Truncated to int, so 3.8 is passed as 3.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				obj.SetIsDisableAllAttachEffects(arg0, arg1);
				return 0;
			}
			// Counts other than 2 or 3 raise a Lua error that names the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: ActorRender.SetIsDisableAllAttachEffects");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMainTexture(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetMainTexture");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetMainTexture");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold a Texture.
			UnityEngine.Texture arg0 = (UnityEngine.Texture)ToLua.CheckObject<UnityEngine.Texture>(L, 2);
			obj.SetMainTexture(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetMainTexture(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ResetMainTexture");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:ResetMainTexture");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			obj.ResetMainTexture();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopAllRenderEffects(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StopAllRenderEffects");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StopAllRenderEffects");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			obj.StopAllRenderEffects();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayDissolveEffect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayDissolveEffect");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:PlayDissolveEffect");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 must hold a Texture.
			UnityEngine.Texture arg0 = (UnityEngine.Texture)ToLua.CheckObject<UnityEngine.Texture>(L, 2);
			obj.PlayDissolveEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayFadeEffect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayFadeEffect");
			// Four slots are expected: the receiver, a boolean, a number, and a Lua function.
			ToLua.CheckArgsCount(L, 4);
			ToLuaProfile.AddProfileEndSample("l2c:PlayFadeEffect");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// The double from Lua is narrowed to float, so it may lose precision.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			// The Lua function in slot 4 becomes the System.Action passed as the third argument.
			System.Action arg2 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 4);
			obj.PlayFadeEffect(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBlinkEffect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:PlayBlinkEffect");
			// Only the receiver is expected.
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:PlayBlinkEffect");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			obj.PlayBlinkEffect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsShowWaterReflection(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetIsShowWaterReflection");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetIsShowWaterReflection");
			ActorRender obj = (ActorRender)ToLua.CheckObject<ActorRender>(L, 1);
			ToLua.IsNull(obj);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetIsShowWaterReflection(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_renderList(IntPtr L)
	{
		// obj is declared outside the try block so the catch can pass it to toluaL_exception along
		// with the nil-index message.
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ActorRender.renderList");
			// ToObject does not check the type. A wrong type fails at the cast below with an
			// InvalidCastException, which the catch reports.
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			System.Collections.Generic.List<ActorRender.RenderItem> ret = ((ActorRender)obj).renderList;
			// The list is pushed with PushSealed, as GetRenderList does, and one value is
			// returned.
			ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ActorRender.renderList");
			return 1;
		}
		catch (Exception e)
		{
			// This overload of toluaL_exception also takes obj and a message for indexing
			// renderList on nil.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_renderList(IntPtr L)
	{
		object obj = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ActorRender renderList");
			obj = ToLua.ToObject(L, 1);
			ToLua.IsNull(obj);
			// The new value in slot 2 is checked against the runtime type of the list and cast.
			// The receiver in slot 1 was read with ToObject, so only the cast below checks its
			// type.
			System.Collections.Generic.List<ActorRender.RenderItem> arg0 = (System.Collections.Generic.List<ActorRender.RenderItem>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<ActorRender.RenderItem>));
			((ActorRender)obj).renderList = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ActorRender renderList");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index renderList on a nil value");
		}
	}
}
