/*
 * Registers the SkinQuality enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_SkinQualityWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.SkinQuality>(L);
	}
}
