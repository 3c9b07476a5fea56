/*
 * Registers a ChannelAgent static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_ChannelAgentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ChannelAgent");
		L.EndStaticLibs();
	}
}
