/*
 * Registers Toggle for Lua under Selectable and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_ToggleWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Toggle), typeof(UnityEngine.UI.Selectable));
		L.EndClass();
	}
}
