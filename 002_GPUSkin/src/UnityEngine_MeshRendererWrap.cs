/*
 * Registers MeshRenderer for Lua under Renderer and adds no members here.
 */
using LuaInterface;

public class UnityEngine_MeshRendererWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.MeshRenderer), typeof(UnityEngine.Renderer));
		L.EndClass();
	}
}
