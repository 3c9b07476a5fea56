/*
 * Registers Button.ButtonClickedEvent for Lua beneath UnityEvent and adds no members in this
 * registration.
 */
using LuaInterface;

public class UnityEngine_UI_Button_ButtonClickedEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Button.ButtonClickedEvent), typeof(UnityEngine.Events.UnityEvent));
		L.EndClass();
	}
}
