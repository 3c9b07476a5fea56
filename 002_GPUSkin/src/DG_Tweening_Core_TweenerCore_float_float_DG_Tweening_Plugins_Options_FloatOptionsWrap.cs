/*
 * Registers DOTween's float tweener core for Lua as a Tweener, under the flattened name given,
 * with no members bound.
 */
using LuaInterface;

public class DG_Tweening_Core_TweenerCore_float_float_DG_Tweening_Plugins_Options_FloatOptionsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>), typeof(DG.Tweening.Tweener), "TweenerCore_float_float_DG_Tweening_Plugins_Options_FloatOptions");
		L.EndClass();
	}
}
