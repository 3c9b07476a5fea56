/*
 * Registers MaskableGraphic for Lua under Graphic and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_MaskableGraphicWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Graphic));
		L.EndClass();
	}
}
