/*
 * Registers RectMask2D for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_RectMask2DWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.RectMask2D), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
