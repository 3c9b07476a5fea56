/*
 * Registers the TextAnchor enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_TextAnchorWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.TextAnchor>(L);
	}
}
