/*
 * Registers an AudioGVoice static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_AudioGVoiceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("AudioGVoice");
		L.EndStaticLibs();
	}
}
