/*
 * Registers LuaUInt64 with the Lua state as an empty static library.
 */
using LuaInterface;

public class LuaUInt64Wrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("LuaUInt64");
		L.EndStaticLibs();
	}
}
