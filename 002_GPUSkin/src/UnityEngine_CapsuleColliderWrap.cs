/*
 * Registers CapsuleCollider for Lua under Collider and adds no members of its own.
 */
using LuaInterface;

public class UnityEngine_CapsuleColliderWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CapsuleCollider), typeof(UnityEngine.Collider));
		L.EndClass();
	}
}
