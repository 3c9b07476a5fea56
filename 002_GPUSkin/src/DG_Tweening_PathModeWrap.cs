/*
 * Registers the values of DOTween's PathMode enum with Lua through LuaBinder.
 */
using LuaInterface;

public class DG_Tweening_PathModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<DG.Tweening.PathMode>(L);
	}
}
