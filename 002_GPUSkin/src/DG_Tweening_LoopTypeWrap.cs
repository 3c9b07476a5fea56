/*
 * Registers the values of DOTween's LoopType enum with Lua through LuaBinder.
 */
using LuaInterface;

public class DG_Tweening_LoopTypeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<DG.Tweening.LoopType>(L);
	}
}
