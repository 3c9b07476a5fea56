/*
 * Binds UIDrag to Lua so scripts can register a drop callback, forward drag and drop pointer
 * events by hand, and call Resume. The drop callback is passed as a UIDrag.DropCallBackAction
 * delegate. Lua builds it with UIDrag.DropCallBackAction(func) or (func, self) and then passes it
 * to ListenDropCallback. The four pointer methods share one contract: the receiver plus a
 * PointerEventData, with nothing pushed back.
 */
using System;

public class UIDragWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UIDrag), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ListenDropCallback", new LuaInterface.LuaCSFunction(ListenDropCallback));
		L.RegFunction("OnBeginDrag", new LuaInterface.LuaCSFunction(OnBeginDrag));
		L.RegFunction("OnDrag", new LuaInterface.LuaCSFunction(OnDrag));
		L.RegFunction("OnEndDrag", new LuaInterface.LuaCSFunction(OnEndDrag));
		L.RegFunction("OnDrop", new LuaInterface.LuaCSFunction(OnDrop));
		L.RegFunction("Resume", new LuaInterface.LuaCSFunction(Resume));
		// The delegate constructor is registered on the class table under the delegate's own name,
		// so Lua calls it like any other static member.
		L.RegFunction("DropCallBackAction", new LuaInterface.LuaCSFunction(UIDrag_DropCallBackAction));
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ListenDropCallback(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenDropCallback");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ListenDropCallback");
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			// Slot 2 must convert to a DropCallBackAction, or a Lua error is raised. The resulting
			// delegate goes to the component unchanged.
			UIDrag.DropCallBackAction arg0 = (UIDrag.DropCallBackAction)LuaInterface.ToLua.CheckDelegate<UIDrag.DropCallBackAction>(L, 2);
			obj.ListenDropCallback(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnBeginDrag");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnBeginDrag");
			// Lets a script call the drag-start handler directly. Slot 2 must hold a
			// PointerEventData object, so a plain Lua table is rejected.
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnDrag");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnDrag");
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnEndDrag");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnEndDrag");
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrop(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:OnDrop");
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:OnDrop");
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrop(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Resume(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Resume");
			// Resume takes only the receiver, so the count check expects exactly one value.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Resume");
			UIDrag obj = (UIDrag)LuaInterface.ToLua.CheckObject<UIDrag>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.Resume();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UIDrag_DropCallBackAction(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UIDrag_DropCallBackAction");
			// The stack top gives the number of arguments. With one, the delegate calls func
			// directly. With two or more, slot 2 must be a table that is bound as self, so the
			// call runs like a method call on it, and anything past slot 2 is ignored. With no
			// arguments, CheckLuaFunction at slot 1 raises the error.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				System.Delegate arg0 = LuaInterface.DelegateTraits<UIDrag.DropCallBackAction>.Create(func);
				LuaInterface.ToLua.Push(L, arg0);
			}
			else
			{
				LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate arg0 = LuaInterface.DelegateTraits<UIDrag.DropCallBackAction>.Create(func, self);
				LuaInterface.ToLua.Push(L, arg0);
			}

			// Unlike the other entry points, the profiler sample here spans the whole conversion.
			ToLuaProfile.AddProfileEndSample("l2c:UIDrag_DropCallBackAction");

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
