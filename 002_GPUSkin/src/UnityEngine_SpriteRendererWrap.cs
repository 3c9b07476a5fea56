/*
 * Registers SpriteRenderer for Lua under Renderer and adds no members here.
 */
using LuaInterface;

public class UnityEngine_SpriteRendererWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.SpriteRenderer), typeof(UnityEngine.Renderer));
		L.EndClass();
	}
}
