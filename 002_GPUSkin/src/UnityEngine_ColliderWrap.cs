/*
 * Registers Collider for Lua under Component and adds no members here.
 */
using LuaInterface;

public class UnityEngine_ColliderWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Collider), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
