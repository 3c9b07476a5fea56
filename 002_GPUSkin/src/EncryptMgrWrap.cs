using LuaInterface;

public class EncryptMgrWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("EncryptMgr");
		L.EndStaticLibs();
	}
}
