/*
 * Registers Text for Lua under MaskableGraphic and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_TextWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Text), typeof(UnityEngine.UI.MaskableGraphic));
		L.EndClass();
	}
}
