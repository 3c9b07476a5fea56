/*
 * Registers an AudioRecorder static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_AudioRecorderWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AudioRecorder");
		L.EndStaticLibs();
	}
}
