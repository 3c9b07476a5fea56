/*
 * Registers the PrimitiveType enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_PrimitiveTypeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.PrimitiveType>(L);
	}
}
