/*
 * Registers the QueueMode enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_QueueModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.QueueMode>(L);
	}
}
