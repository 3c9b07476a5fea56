/*
 * Registers an AudioPlayer static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_AudioPlayerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AudioPlayer");
		L.EndStaticLibs();
	}
}
