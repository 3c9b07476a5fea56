/*
 * Registers ScrollRect.ScrollRectEvent for Lua beneath UnityEvent<Vector2>; nothing is added
 * between BeginClass and EndClass.
 */
using LuaInterface;

public class UnityEngine_UI_ScrollRect_ScrollRectEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.ScrollRect.ScrollRectEvent), typeof(UnityEngine.Events.UnityEvent<UnityEngine.Vector2>));
		L.EndClass();
	}
}
