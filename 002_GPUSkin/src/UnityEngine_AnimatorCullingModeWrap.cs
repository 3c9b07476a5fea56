/*
 * Registers the AnimatorCullingMode enum with Lua through LuaBinder.RegEnum.
 */
using LuaInterface;

public class UnityEngine_AnimatorCullingModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.AnimatorCullingMode>(L);
	}
}
