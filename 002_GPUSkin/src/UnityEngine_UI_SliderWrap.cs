/*
 * Registers Slider for Lua under Selectable and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_SliderWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Slider), typeof(UnityEngine.UI.Selectable));
		L.EndClass();
	}
}
