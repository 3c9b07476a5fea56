/// <summary>
/// Maps UIJoystick.JoystickMode to Lua as integers offset by 150000. Register exposes read-only
/// Fixed and Dynamic values and IntToEnum, and installs Push and CheckType so other bindings send
/// and check this enum through the same encoding.
/// </summary>
public class UIJoystick_JoystickModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UIJoystick.JoystickMode));
		L.RegVar("Fixed", new LuaInterface.LuaCSFunction(get_Fixed), null);
		L.RegVar("Dynamic", new LuaInterface.LuaCSFunction(get_Dynamic), null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		LuaInterface.TypeTraits<UIJoystick.JoystickMode>.Check = CheckType;
		LuaInterface.StackTraits<UIJoystick.JoystickMode>.Push = Push;
	}

	static void Push(System.IntPtr L, UIJoystick.JoystickMode arg)
	{
		LuaInterface.ToLua.Push(L, 150000 + (int)arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(UIJoystick.JoystickMode), L, pos);
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Fixed(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, 150000);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Dynamic(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, 150001);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// The Lua number is truncated to int and cast as is, so any integer passes, then
		// re-encoded: an input of 1 gives 150001, the value get_Dynamic pushes.
		UIJoystick.JoystickMode arg0 = (UIJoystick.JoystickMode)(int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		LuaInterface.ToLua.Push(L, 150000 + (int)arg0);
		return 1;
	}
}
