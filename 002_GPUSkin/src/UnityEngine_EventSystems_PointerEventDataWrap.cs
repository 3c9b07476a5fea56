/*
 * Registers PointerEventData for Lua beneath BaseEventData; nothing is added between BeginClass
 * and EndClass.
 */
using LuaInterface;

public class UnityEngine_EventSystems_PointerEventDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.PointerEventData), typeof(UnityEngine.EventSystems.BaseEventData));
		L.EndClass();
	}
}
