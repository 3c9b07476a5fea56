/*
 * Registers Image for Lua under MaskableGraphic and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_ImageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.MaskableGraphic));
		L.EndClass();
	}
}
