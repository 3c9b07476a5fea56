/*
 * Opens and then closes an empty Lua static library named SystemInfo.
 */
using LuaInterface;

public class UnityEngine_SystemInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("SystemInfo");
		L.EndStaticLibs();
	}
}
