/*
 * Registers Graphic for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_GraphicWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
