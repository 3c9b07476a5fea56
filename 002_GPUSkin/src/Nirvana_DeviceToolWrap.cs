using LuaInterface;

public class Nirvana_DeviceToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("DeviceTool");
		L.EndStaticLibs();
	}
}
