/*
 * Registers BaseFinger for Lua, based on object, adding no members.
 */
using LuaInterface;

public class HedgehogTeam_EasyTouch_BaseFingerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HedgehogTeam.EasyTouch.BaseFinger), typeof(object));
		L.EndClass();
	}
}
