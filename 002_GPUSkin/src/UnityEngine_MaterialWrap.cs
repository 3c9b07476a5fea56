/*
 * Registers Material for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_MaterialWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Material), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
