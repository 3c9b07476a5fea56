/*
 * Registers AxisEventData for Lua beneath BaseEventData; nothing is added between BeginClass and
 * EndClass.
 */
using LuaInterface;

public class UnityEngine_EventSystems_AxisEventDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.AxisEventData), typeof(UnityEngine.EventSystems.BaseEventData));
		L.EndClass();
	}
}
