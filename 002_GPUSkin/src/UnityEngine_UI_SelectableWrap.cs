/*
 * Registers Selectable for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_SelectableWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Selectable), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
