/*
 * Registers a ClipboardTool static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_ClipboardToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ClipboardTool");
		L.EndStaticLibs();
	}
}
