using LuaInterface;

public class WebGLAnalyzeAdapterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLAnalyzeAdapter), typeof(object));
		L.EndClass();
	}
}
