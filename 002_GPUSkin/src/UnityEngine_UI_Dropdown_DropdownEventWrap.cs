/*
 * Registers Dropdown.DropdownEvent for Lua beneath UnityEvent<int> and adds no members in this
 * registration.
 */
using LuaInterface;

public class UnityEngine_UI_Dropdown_DropdownEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Dropdown.DropdownEvent), typeof(UnityEngine.Events.UnityEvent<int>));
		L.EndClass();
	}
}
