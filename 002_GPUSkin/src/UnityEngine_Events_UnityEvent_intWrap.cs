/*
 * Registers UnityEvent<int> for Lua beneath UnityEventBase under the explicit name UnityEvent_int,
 * without members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEvent_intWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent<int>), typeof(UnityEngine.Events.UnityEventBase), "UnityEvent_int");
		L.EndClass();
	}
}
