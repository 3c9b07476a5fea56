/*
 * Exposes CameraSnapshot's two instance methods to Lua. SnapShot accepts an optional Lua callback
 * that is wrapped as an Action<Texture>, and leaving it out forwards null instead. DelSnapShotImg
 * takes only the component itself, and both callbacks turn C# exceptions into Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CameraSnapshotWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CameraSnapshot), typeof(MonoBehaviour), null);
		L.RegFunction("SnapShot", new LuaCSFunction(SnapShot));
		L.RegFunction("DelSnapShotImg", new LuaCSFunction(DelSnapShotImg));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SnapShot(IntPtr L)
	{
		try
		{
			// One value means only the component was passed, and two adds the callback; any other
			// count raises a Lua error naming the method.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				CameraSnapshot obj = (CameraSnapshot)ToLua.CheckObject<CameraSnapshot>(L, 1);
				ToLua.IsNull(obj);
				obj.SnapShot(null);
				return 0;
			}

			if (count == 2)
			{
				CameraSnapshot obj = (CameraSnapshot)ToLua.CheckObject<CameraSnapshot>(L, 1);
				ToLua.IsNull(obj);
				Action<Texture> arg0 = (Action<Texture>)ToLua.CheckDelegate<Action<Texture>>(L, 2);
				obj.SnapShot(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: CameraSnapshot.SnapShot");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelSnapShotImg(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:DelSnapShotImg");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:DelSnapShotImg");
			CameraSnapshot obj = (CameraSnapshot)ToLua.CheckObject<CameraSnapshot>(L, 1);
			ToLua.IsNull(obj);
			obj.DelSnapShotImg();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
