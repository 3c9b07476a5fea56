/*
 * Registers EventTrigger for Lua beneath MonoBehaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_EventSystems_EventTriggerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.EventTrigger), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
