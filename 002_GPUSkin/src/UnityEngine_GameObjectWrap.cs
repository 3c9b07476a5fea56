/*
 * Registers GameObject for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_GameObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.GameObject), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
