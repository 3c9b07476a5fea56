using LuaInterface;

public class SrpEngine_StreamingAssetsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("StreamingAssets");
		L.EndStaticLibs();
	}
}
