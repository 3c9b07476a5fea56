/*
 * Registers ScriptableObject for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_ScriptableObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ScriptableObject), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
