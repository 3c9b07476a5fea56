/*
 * Opens and then closes an empty Lua static library named SceneManager.
 */
using LuaInterface;

public class UnityEngine_SceneManagement_SceneManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SceneManager");
		L.EndStaticLibs();
	}
}
