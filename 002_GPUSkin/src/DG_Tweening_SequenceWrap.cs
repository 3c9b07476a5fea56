/*
 * Registers DOTween's Sequence for Lua as a subtype of Tween, with no members bound.
 */
using LuaInterface;

public class DG_Tweening_SequenceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.Sequence), typeof(DG.Tweening.Tween));
		L.EndClass();
	}
}
