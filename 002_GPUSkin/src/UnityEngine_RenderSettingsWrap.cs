/*
 * Opens and then closes an empty Lua static library named RenderSettings.
 */
using LuaInterface;

public class UnityEngine_RenderSettingsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RenderSettings");
		L.EndStaticLibs();
	}
}
