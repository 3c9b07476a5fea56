/*
 * Registers UnityEventBase for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEventBaseWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEventBase), typeof(object));
		L.EndClass();
	}
}
