/*
 * Registers Dropdown.OptionData for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_UI_Dropdown_OptionDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Dropdown.OptionData), typeof(object));
		L.EndClass();
	}
}
