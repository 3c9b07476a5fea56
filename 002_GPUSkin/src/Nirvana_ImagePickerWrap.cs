/*
 * Registers an ImagePicker static library in Lua with no functions.
 */
using LuaInterface;

public class Nirvana_ImagePickerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ImagePicker");
		L.EndStaticLibs();
	}
}
