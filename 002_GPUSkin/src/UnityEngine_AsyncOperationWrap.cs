/*
 * Registers AsyncOperation for Lua under YieldInstruction and adds no members of its own.
 */
using LuaInterface;

public class UnityEngine_AsyncOperationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AsyncOperation), typeof(UnityEngine.YieldInstruction));
		L.EndClass();
	}
}
