/*
 * Registers TextAsset for Lua under Object and adds no members here.
 */
using LuaInterface;

public class UnityEngine_TextAssetWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.TextAsset), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
