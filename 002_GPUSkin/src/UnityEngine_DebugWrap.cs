/*
 * Opens and then closes an empty Lua static library named Debug.
 */
using LuaInterface;

public class UnityEngine_DebugWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Debug");
		L.EndStaticLibs();
	}
}
