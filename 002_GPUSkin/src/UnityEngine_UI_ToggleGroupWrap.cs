/*
 * Registers ToggleGroup for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_ToggleGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.ToggleGroup), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
