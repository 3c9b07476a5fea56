/*
 * Registers the CameraClearFlags enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_CameraClearFlagsWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.CameraClearFlags>(L);
	}
}
