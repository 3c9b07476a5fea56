/*
 * Registers the RuntimePlatform enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_RuntimePlatformWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.RuntimePlatform>(L);
	}
}
