/*
 * Registers RuntimeAnimatorController for Lua beneath Object and adds no members in this
 * registration.
 */
using LuaInterface;

public class UnityEngine_RuntimeAnimatorControllerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.RuntimeAnimatorController), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
