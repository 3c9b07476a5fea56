/*
 * Registers RectTransform for Lua under Transform and adds no members here.
 */
using LuaInterface;

public class UnityEngine_RectTransformWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.RectTransform), typeof(UnityEngine.Transform));
		L.EndClass();
	}
}
