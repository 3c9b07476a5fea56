/*
 * Binds ActorAttachment to Lua. Register declares the class under MonoBehaviour with one method,
 * GetAttachPoint, and a read-write attachPoints field. Each callback reads its arguments from the
 * Lua stack, calls the component and pushes any result. It returns how many values it pushed, and
 * a thrown exception becomes a Lua error.
 */
using System;
using LuaInterface;

public class ActorAttachmentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ActorAttachment), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("GetAttachPoint", GetAttachPoint);
		// The getter and setter both take the instance as argument 1. The setter's new value is
		// argument 2 and must check as an AttachPointNodeInfo array.
		L.RegVar("attachPoints", get_attachPoints, set_attachPoints);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAttachPoint(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetAttachPoint");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:GetAttachPoint");
			ActorAttachment obj = (ActorAttachment)ToLua.CheckObject(L, 1, typeof(ActorAttachment));
			ToLua.IsNull(obj);
			// The Lua number is cast to int, which drops any fraction: 2.9 from Lua asks for
			// attach point 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Transform o = obj.GetAttachPoint(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_attachPoints(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get ActorAttachment.attachPoints");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			GPUSkin.AttachPointNodeInfo[] ret = ((ActorAttachment)o).attachPoints;
			ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get ActorAttachment.attachPoints");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attachPoints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_attachPoints(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set ActorAttachment attachPoints");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			GPUSkin.AttachPointNodeInfo[] arg0 = (GPUSkin.AttachPointNodeInfo[])ToLua.CheckObject(L, 2, typeof(GPUSkin.AttachPointNodeInfo[]));
			((ActorAttachment)o).attachPoints = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set ActorAttachment attachPoints");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attachPoints on a nil value");
		}
	}
}
