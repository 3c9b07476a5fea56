/*
 * Registers the ThreadPriority enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_ThreadPriorityWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.ThreadPriority>(L);
	}
}
