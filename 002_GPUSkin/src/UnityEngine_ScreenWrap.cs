/*
 * Opens and then closes an empty Lua static library named Screen.
 */
using LuaInterface;

public class UnityEngine_ScreenWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Screen");
		L.EndStaticLibs();
	}
}
