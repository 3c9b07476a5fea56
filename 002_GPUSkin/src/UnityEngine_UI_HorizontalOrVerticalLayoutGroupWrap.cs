/*
 * Registers HorizontalOrVerticalLayoutGroup for Lua beneath LayoutGroup; nothing is added between
 * BeginClass and EndClass.
 */
using LuaInterface;

public class UnityEngine_UI_HorizontalOrVerticalLayoutGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.HorizontalOrVerticalLayoutGroup), typeof(UnityEngine.UI.LayoutGroup));
		L.EndClass();
	}
}
