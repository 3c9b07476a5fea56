using LuaInterface;

public class WebGLEmbedLuaProfileWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLEmbedLuaProfile), typeof(object));
		L.EndClass();
	}
}
