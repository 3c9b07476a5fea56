/*
 * Registers ScrollRect for Lua under UIBehaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_ScrollRectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.ScrollRect), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
