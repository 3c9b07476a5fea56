/*
 * Registers TrackedReference for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_TrackedReferenceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.TrackedReference), typeof(object));
		L.EndClass();
	}
}
