/*
 * Registers Canvas for Lua under Behaviour and adds no members here.
 */
using LuaInterface;

public class UnityEngine_CanvasWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Canvas), typeof(UnityEngine.Behaviour));
		L.EndClass();
	}
}
