/*
 * Registers the nested Image.Type enum with Lua through the enum helper.
 */
using LuaInterface;

public class UnityEngine_UI_Image_TypeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.UI.Image.Type>(L);
	}
}
