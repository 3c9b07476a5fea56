/*
 * Opens and then closes an empty Lua static library named RectTransformUtility.
 */
using LuaInterface;

public class UnityEngine_RectTransformUtilityWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RectTransformUtility");
		L.EndStaticLibs();
	}
}
