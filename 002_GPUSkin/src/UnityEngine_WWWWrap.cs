/*
 * Registers WWW for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_WWWWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WWW), typeof(object));
		L.EndClass();
	}
}
