/*
 * Opens and closes a static Lua table named RuntimeAssetHelper without registering any functions
 * of its own.
 */
using LuaInterface;

public class RuntimeAssetHelperWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("RuntimeAssetHelper");
		L.EndStaticLibs();
	}
}
