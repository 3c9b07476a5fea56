using LuaInterface;

public class WebGLDeviceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLDevice), typeof(object));
		L.EndClass();
	}
}
