/*
 * Registers AbstractEventData for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_EventSystems_AbstractEventDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.AbstractEventData), typeof(object));
		L.EndClass();
	}
}
