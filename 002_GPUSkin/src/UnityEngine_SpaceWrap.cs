/*
 * Registers the Space enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_SpaceWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.Space>(L);
	}
}
