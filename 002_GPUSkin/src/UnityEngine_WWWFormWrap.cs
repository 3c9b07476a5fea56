/*
 * Registers WWWForm for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_WWWFormWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WWWForm), typeof(object));
		L.EndClass();
	}
}
