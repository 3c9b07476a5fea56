/*
 * Registers BaseRaycaster for Lua beneath UIBehaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_EventSystems_BaseRaycasterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.BaseRaycaster), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
