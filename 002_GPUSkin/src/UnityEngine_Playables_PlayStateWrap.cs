/*
 * Registers the Playables PlayState enum with Lua through the enum helper.
 */
using LuaInterface;

public class UnityEngine_Playables_PlayStateWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.Playables.PlayState>(L);
	}
}
