/*
 * Registers BaseEventData for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_EventSystems_BaseEventDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.BaseEventData), typeof(object));
		L.EndClass();
	}
}
