/*
 * Opens and then closes an empty Lua static library named Input.
 */
using LuaInterface;

public class UnityEngine_InputWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Input");
		L.EndStaticLibs();
	}
}
