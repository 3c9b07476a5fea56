/// <summary>
/// Maps UnityEngine.AnimationBlendMode to Lua as integers offset by 350000, in the same way as the
/// joystick enum binding but with its own offset. Register exposes Blend, Additive and IntToEnum, and
/// installs Push and CheckType for other bindings to use.
/// </summary>
public class UnityEngine_AnimationBlendModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AnimationBlendMode));
		L.RegVar("Blend", new LuaInterface.LuaCSFunction(get_Blend), null);
		L.RegVar("Additive", new LuaInterface.LuaCSFunction(get_Additive), null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		LuaInterface.TypeTraits<UnityEngine.AnimationBlendMode>.Check = CheckType;
		LuaInterface.StackTraits<UnityEngine.AnimationBlendMode>.Push = Push;
	}

	static void Push(System.IntPtr L, UnityEngine.AnimationBlendMode arg)
	{
		LuaInterface.ToLua.Push(L, 350000 + (int)arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.AnimationBlendMode), L, pos);
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Blend(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, 350000);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Additive(System.IntPtr L)
	{
		// This equals what Push produces for an enum whose int value is 1.
		LuaInterface.ToLua.Push(L, 350001);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// The number is truncated to int and re-encoded, so an input of 0 gives 350000, the value
		// get_Blend pushes.
		UnityEngine.AnimationBlendMode arg0 = (UnityEngine.AnimationBlendMode)(int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		LuaInterface.ToLua.Push(L, 350000 + (int)arg0);
		return 1;
	}
}
