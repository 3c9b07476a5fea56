/*
 * Registers GraphicRaycaster for Lua beneath BaseRaycaster and adds no members in this
 * registration.
 */
using LuaInterface;

public class UnityEngine_UI_GraphicRaycasterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.GraphicRaycaster), typeof(UnityEngine.EventSystems.BaseRaycaster));
		L.EndClass();
	}
}
