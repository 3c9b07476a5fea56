/*
 * Registers UnityEvent<string> for Lua beneath UnityEventBase under the explicit name
 * UnityEvent_string, without members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEvent_stringWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent<string>), typeof(UnityEngine.Events.UnityEventBase), "UnityEvent_string");
		L.EndClass();
	}
}
