/*
 * Opens and then closes an empty Lua static library named Resources.
 */
using LuaInterface;

public class UnityEngine_ResourcesWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Resources");
		L.EndStaticLibs();
	}
}
