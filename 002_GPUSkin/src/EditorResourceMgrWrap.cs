/*
 * Registers an empty Lua static library named EditorResourceMgr, with no functions.
 */
using LuaInterface;

public class EditorResourceMgrWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("EditorResourceMgr");
		L.EndStaticLibs();
	}
}
