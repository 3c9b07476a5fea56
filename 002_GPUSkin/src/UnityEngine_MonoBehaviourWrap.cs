/*
 * Registers MonoBehaviour for Lua under Behaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_MonoBehaviourWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.MonoBehaviour), typeof(UnityEngine.Behaviour));
		L.EndClass();
	}
}
