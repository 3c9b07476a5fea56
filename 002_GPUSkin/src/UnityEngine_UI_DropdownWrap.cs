/*
 * Registers Dropdown for Lua under Selectable and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_DropdownWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Dropdown), typeof(UnityEngine.UI.Selectable));
		L.EndClass();
	}
}
