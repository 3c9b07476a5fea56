/*
 * Registers the WrapMode enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_WrapModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.WrapMode>(L);
	}
}
