using LuaInterface;

public class UtilU3dWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("UtilU3d");
		L.EndStaticLibs();
	}
}
