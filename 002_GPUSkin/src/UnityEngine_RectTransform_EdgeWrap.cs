/*
 * Registers the nested RectTransform.Edge enum with Lua through the enum helper.
 */
using LuaInterface;

public class UnityEngine_RectTransform_EdgeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.RectTransform.Edge>(L);
	}
}
