/*
 * Registers UIBehaviour for Lua beneath MonoBehaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_EventSystems_UIBehaviourWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.UIBehaviour), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
