/*
 * Registers the Rect struct with Lua with no base type and no members.
 */
using LuaInterface;

public class UnityEngine_RectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Rect), null);
		L.EndClass();
	}
}
