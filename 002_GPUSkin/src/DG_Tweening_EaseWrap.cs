/*
 * Registers the values of DOTween's Ease enum with Lua through LuaBinder.
 */
using LuaInterface;

public class DG_Tweening_EaseWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<DG.Tweening.Ease>(L);
	}
}
