/*
 * Registers Shadow for Lua under BaseMeshEffect and adds no members here.
 */
using LuaInterface;

public class UnityEngine_UI_ShadowWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Shadow), typeof(UnityEngine.UI.BaseMeshEffect));
		L.EndClass();
	}
}
