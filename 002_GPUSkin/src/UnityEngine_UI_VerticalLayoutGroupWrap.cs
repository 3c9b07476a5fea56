/*
 * Registers VerticalLayoutGroup for Lua beneath HorizontalOrVerticalLayoutGroup; nothing is added
 * between BeginClass and EndClass.
 */
using LuaInterface;

public class UnityEngine_UI_VerticalLayoutGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.VerticalLayoutGroup), typeof(UnityEngine.UI.HorizontalOrVerticalLayoutGroup));
		L.EndClass();
	}
}
