/*
 * Registers TextMesh for Lua under Component and adds no members here.
 */
using LuaInterface;

public class UnityEngine_TextMeshWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.TextMesh), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
