/*
 * Registers the parameterless UnityEvent for Lua beneath UnityEventBase and adds no members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent), typeof(UnityEngine.Events.UnityEventBase));
		L.EndClass();
	}
}
