/*
 * Registers Component for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_ComponentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Component), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
