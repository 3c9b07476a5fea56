/*
 * Opens and then closes an empty Lua static library named Time.
 */
using LuaInterface;

public class UnityEngine_TimeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Time");
		L.EndStaticLibs();
	}
}
