/*
 * Registers Sprite for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_SpriteWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Sprite), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
