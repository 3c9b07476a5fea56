/*
 * Opens and then closes an empty Lua static library named Application.
 */
using LuaInterface;

public class UnityEngine_ApplicationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Application");
		L.EndStaticLibs();
	}
}
