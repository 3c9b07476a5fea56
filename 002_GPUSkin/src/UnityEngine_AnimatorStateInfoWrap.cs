/*
 * Registers AnimatorStateInfo with Lua as a class that has no base type and no members.
 */
using LuaInterface;

public class UnityEngine_AnimatorStateInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AnimatorStateInfo), null);
		L.EndClass();
	}
}
