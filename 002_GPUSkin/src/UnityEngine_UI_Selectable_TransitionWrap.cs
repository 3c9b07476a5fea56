/*
 * Registers the nested Selectable.Transition enum with Lua through the enum helper.
 */
using LuaInterface;

public class UnityEngine_UI_Selectable_TransitionWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.UI.Selectable.Transition>(L);
	}
}
