/*
 * Gives Lua a read-only Instance property on WXRewardedVideo whose getter pushes the static
 * WXRewardedVideo.Instance and returns one value.
 */
using UnityEngine;
using System;
using LuaInterface;

/// <summary>
/// 微信小游戏激励视频广告SDK桥接器
/// </summary>
public class WXRewardedVideoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WXRewardedVideo), typeof(System.Object), null);
		L.RegVar("Instance", Get_Instance, null);
		L.EndClass();
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Get_Instance(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get WXRewardedVideo.Instance");	
			// No stack argument is read because Instance is static; an exception is returned as a
			// Lua error.
			ToLua.PushObject(L, WXRewardedVideo.Instance);
			ToLuaProfile.AddProfileEndSample("l2c:get WXRewardedVideo.Instance");	
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
