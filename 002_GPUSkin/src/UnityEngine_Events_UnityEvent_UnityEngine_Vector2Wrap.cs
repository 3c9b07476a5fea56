/*
 * Registers UnityEvent<Vector2> for Lua beneath UnityEventBase under the explicit Lua name
 * UnityEvent_UnityEngine_Vector2, with no members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEvent_UnityEngine_Vector2Wrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent<UnityEngine.Vector2>), typeof(UnityEngine.Events.UnityEventBase), "UnityEvent_UnityEngine_Vector2");
		L.EndClass();
	}
}
