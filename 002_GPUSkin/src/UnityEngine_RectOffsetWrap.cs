/*
 * Registers RectOffset for Lua with object as its base and no members.
 */
using LuaInterface;

public class UnityEngine_RectOffsetWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.RectOffset), typeof(object));
		L.EndClass();
	}
}
