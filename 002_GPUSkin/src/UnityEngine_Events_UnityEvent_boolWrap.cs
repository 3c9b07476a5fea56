/*
 * Registers UnityEvent<bool> for Lua beneath UnityEventBase under the explicit name
 * UnityEvent_bool, without members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEvent_boolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent<bool>), typeof(UnityEngine.Events.UnityEventBase), "UnityEvent_bool");
		L.EndClass();
	}
}
