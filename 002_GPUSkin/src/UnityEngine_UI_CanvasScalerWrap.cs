/*
 * Registers CanvasScaler for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_CanvasScalerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.CanvasScaler), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
