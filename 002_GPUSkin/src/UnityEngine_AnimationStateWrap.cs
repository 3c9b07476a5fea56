/*
 * Registers AnimationState with Lua, based on object, exposing no members.
 */
using LuaInterface;

public class UnityEngine_AnimationStateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AnimationState), typeof(object));
		L.EndClass();
	}
}
