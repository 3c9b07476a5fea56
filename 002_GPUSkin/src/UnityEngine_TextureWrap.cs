/*
 * Registers Texture for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_TextureWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Texture), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
