/*
 * Registers Animation with Lua as a Behaviour subclass, without members.
 */
using LuaInterface;

public class UnityEngine_AnimationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Animation), typeof(UnityEngine.Behaviour));
		L.EndClass();
	}
}
