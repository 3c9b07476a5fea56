/*
 * Registers SkinnedMeshRenderer for Lua under Renderer and adds no members here.
 */
using LuaInterface;

public class UnityEngine_SkinnedMeshRendererWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.SkinnedMeshRenderer), typeof(UnityEngine.Renderer));
		L.EndClass();
	}
}
