/*
 * Registers AreaGradientObjSetting with Lua under the MonoBehaviour base type, with no members of
 * its own.
 */
using LuaInterface;

public class AreaGradientObjSettingWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AreaGradientObjSetting), typeof(UnityEngine.MonoBehaviour), null);
		L.EndClass();
	}
}
