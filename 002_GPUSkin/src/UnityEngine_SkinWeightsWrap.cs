/*
 * Registers the SkinWeights enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_SkinWeightsWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.SkinWeights>(L);
	}
}
