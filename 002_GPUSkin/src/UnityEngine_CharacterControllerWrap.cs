/*
 * Registers CharacterController for Lua under Collider and adds no members here.
 */
using LuaInterface;

public class UnityEngine_CharacterControllerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CharacterController), typeof(UnityEngine.Collider));
		L.EndClass();
	}
}
