/*
 * Registers the PlayMode enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_PlayModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.PlayMode>(L);
	}
}
