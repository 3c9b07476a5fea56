/*
 * Registers UIJoystick with Lua as a MonoBehaviour subclass, without members.
 */
using LuaInterface;

public class UIJoystickWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIJoystick), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
