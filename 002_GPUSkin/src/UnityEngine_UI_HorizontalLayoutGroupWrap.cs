/*
 * Registers HorizontalLayoutGroup for Lua beneath HorizontalOrVerticalLayoutGroup; nothing is
 * added between BeginClass and EndClass.
 */
using LuaInterface;

public class UnityEngine_UI_HorizontalLayoutGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.HorizontalLayoutGroup), typeof(UnityEngine.UI.HorizontalOrVerticalLayoutGroup));
		L.EndClass();
	}
}
