/*
 * Registers the values of DOTween's PathType enum with Lua through LuaBinder.
 */
using LuaInterface;

public class DG_Tweening_PathTypeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<DG.Tweening.PathType>(L);
	}
}
