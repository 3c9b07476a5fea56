/*
 * Registers LayoutGroup for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_LayoutGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.LayoutGroup), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
