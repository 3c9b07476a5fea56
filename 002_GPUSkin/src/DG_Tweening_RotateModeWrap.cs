/*
 * Registers the values of DOTween's RotateMode enum with Lua through LuaBinder.
 */
using LuaInterface;

public class DG_Tweening_RotateModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<DG.Tweening.RotateMode>(L);
	}
}
