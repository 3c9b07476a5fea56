/*
 * Lets Lua scripts call GPUSkin.ActorGPUSkinPlayer.PreLoadState with either an integer or a string
 * state argument. It picks the matching C# overload and returns its boolean result to Lua.
 */
using System;

using LuaInterface;

public class GPUSkin_ActorGPUSkinPlayerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(GPUSkin.ActorGPUSkinPlayer), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("PreLoadState", PreLoadState);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PreLoadState(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Branches are tried in order: the integer check runs first, then the string check;
			// two values are expected, the player at slot 1 and the state at slot 2.
			if (count == 2 && TypeChecker.CheckTypes<System.Int32>(L, 2))
			{
				GPUSkin.ActorGPUSkinPlayer obj = (GPUSkin.ActorGPUSkinPlayer)ToLua.CheckObject<GPUSkin.ActorGPUSkinPlayer>(L, 1);
				ToLua.IsNull(obj);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean o = obj.PreLoadState(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.String>(L, 2))
			{
				GPUSkin.ActorGPUSkinPlayer obj = (GPUSkin.ActorGPUSkinPlayer)ToLua.CheckObject<GPUSkin.ActorGPUSkinPlayer>(L, 1);
				ToLua.IsNull(obj);
				System.String arg0 = ToLua.ToString(L, 2);
				System.Boolean o = obj.PreLoadState(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			// Any other argument count or type gets this Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: GPUSkin.ActorGPUSkinPlayer.PreLoadState");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
