/*
 * Registers GridLayoutGroup for Lua under LayoutGroup and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_GridLayoutGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.GridLayoutGroup), typeof(UnityEngine.UI.LayoutGroup));
		L.EndClass();
	}
}
