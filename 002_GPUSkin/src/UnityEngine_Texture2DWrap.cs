/*
 * Registers Texture2D for Lua under Texture and adds no members here.
 */
using LuaInterface;

public class UnityEngine_Texture2DWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Texture2D), typeof(UnityEngine.Texture));
		L.EndClass();
	}
}
