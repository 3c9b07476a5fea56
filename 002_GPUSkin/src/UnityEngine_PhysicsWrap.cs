/*
 * Opens and then closes an empty Lua static library named Physics.
 */
using LuaInterface;

public class UnityEngine_PhysicsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("Physics");
		L.EndStaticLibs();
	}
}
