/*
 * Registers Renderer for Lua under Component and adds no members here.
 */
using LuaInterface;

public class UnityEngine_RendererWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Renderer), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
