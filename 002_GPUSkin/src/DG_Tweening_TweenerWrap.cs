/*
 * Registers DOTween's Tweener for Lua as a subtype of Tween, with no members bound.
 */
using LuaInterface;

public class DG_Tweening_TweenerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.Tweener), typeof(DG.Tweening.Tween));
		L.EndClass();
	}
}
