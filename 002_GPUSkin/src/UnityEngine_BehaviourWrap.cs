/*
 * Registers Behaviour for Lua under Component and adds no members here.
 */
using LuaInterface;

public class UnityEngine_BehaviourWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Behaviour), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
