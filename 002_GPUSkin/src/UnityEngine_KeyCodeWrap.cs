/*
 * Exposes the UnityEngine.KeyCode enum to Lua as a read-only table of named members plus an
 * IntToEnum converter. It also installs the type check and stack push used when a KeyCode is
 * marshalled. Every member reaches Lua as the integer 310000 plus the enum value. The named
 * getters push that sum as a fixed constant, while Push and IntToEnum compute it at run time.
 * Because these are separate paths, each getter constant must stay equal to what Push produces for
 * the same member, or the two numbers for one key would differ.
 */
using System;
using LuaInterface;

public class UnityEngine_KeyCodeWrap
{
	/// <summary>
	/// Builds the enum table between BeginEnum and EndEnum, so every RegVar and RegFunction call
	/// must sit inside that pair. Only the members listed here are visible by name from Lua,
	/// although Push and IntToEnum accept any KeyCode value.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.KeyCode));
		// Passing null as the setter leaves each member read-only from Lua; the getter runs on
		// access and pushes the member's encoded value.
		L.RegVar("None", get_None, null);
		L.RegVar("Delete", get_Delete, null);
		L.RegVar("Tab", get_Tab, null);
		L.RegVar("Clear", get_Clear, null);
		L.RegVar("Return", get_Return, null);
		L.RegVar("Pause", get_Pause, null);
		L.RegVar("Escape", get_Escape, null);
		L.RegVar("Insert", get_Insert, null);
		L.RegVar("End", get_End, null);
		L.RegVar("PageUp", get_PageUp, null);
		L.RegVar("PageDown", get_PageDown, null);
		L.RegVar("F1", get_F1, null);
		L.RegVar("F2", get_F2, null);
		L.RegVar("F3", get_F3, null);
		L.RegVar("F4", get_F4, null);
		L.RegVar("F5", get_F5, null);
		L.RegVar("Alpha1", get_Alpha1, null);
		L.RegVar("Alpha2", get_Alpha2, null);
		L.RegVar("Alpha3", get_Alpha3, null);
		L.RegVar("Alpha4", get_Alpha4, null);
		L.RegVar("Alpha5", get_Alpha5, null);
		L.RegVar("Percent", get_Percent, null);
		L.RegVar("Plus", get_Plus, null);
		L.RegVar("Equals", get_Equals, null);
		L.RegVar("Question", get_Question, null);
		L.RegVar("At", get_At, null);
		L.RegVar("A", get_A, null);
		L.RegVar("B", get_B, null);
		L.RegVar("C", get_C, null);
		L.RegVar("D", get_D, null);
		L.RegVar("E", get_E, null);
		L.RegVar("F", get_F, null);
		L.RegVar("G", get_G, null);
		L.RegVar("H", get_H, null);
		L.RegVar("I", get_I, null);
		L.RegVar("J", get_J, null);
		L.RegVar("K", get_K, null);
		L.RegVar("L", get_L, null);
		L.RegVar("M", get_M, null);
		L.RegVar("N", get_N, null);
		L.RegVar("O", get_O, null);
		L.RegVar("P", get_P, null);
		L.RegVar("Q", get_Q, null);
		L.RegVar("R", get_R, null);
		L.RegVar("S", get_S, null);
		L.RegVar("T", get_T, null);
		L.RegVar("U", get_U, null);
		L.RegVar("V", get_V, null);
		L.RegVar("W", get_W, null);
		L.RegVar("X", get_X, null);
		L.RegVar("Y", get_Y, null);
		L.RegVar("Z", get_Z, null);
		L.RegVar("LeftControl", get_LeftControl, null);
		L.RegVar("Print", get_Print, null);
		L.RegVar("Break", get_Break, null);
		L.RegVar("Menu", get_Menu, null);
		// IntToEnum is the route for a KeyCode value that has no named entry in this table.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// After the table is closed, these two assignments put CheckType and Push into the generic
		// per-type slots that TypeTraits and StackTraits hold for KeyCode.
		TypeTraits<UnityEngine.KeyCode>.Check = CheckType;
		StackTraits<UnityEngine.KeyCode>.Push = Push;
	}

	/// <summary>
	/// Encodes by adding the fixed offset 310000 to the enum's integer value; for example a KeyCode
	/// whose value is 97 is pushed as 310097, the same number get_A pushes. No range check is made,
	/// so a value that names no member is still pushed as offset plus value.
	/// </summary>
	static void Push(IntPtr L, UnityEngine.KeyCode arg)
	{
		ToLua.Push(L, 310000 + (int)arg);
	}

	/// <summary>
	/// Delegates to TypeChecker.CheckEnumType with the KeyCode type, testing the Lua value at stack
	/// index pos.
	/// </summary>
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.KeyCode), L, pos);
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets the method be called back from native Lua code when
	/// the runtime compiles ahead of time; every getter below carries it and matches the
	/// LuaCSFunction signature.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, 310000);
		// Returning 1 tells Lua that one result was left on the stack; each getter follows this
		// pattern.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Delete(IntPtr L)
	{
		// Delete pushes 310127, which lies above the A to Z range of 310097 to 310122, so the
		// constants do not follow registration order.
		ToLua.Push(L, 310127);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Tab(IntPtr L)
	{
		ToLua.Push(L, 310009);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Clear(IntPtr L)
	{
		ToLua.Push(L, 310012);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Return(IntPtr L)
	{
		ToLua.Push(L, 310013);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Pause(IntPtr L)
	{
		ToLua.Push(L, 310019);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Escape(IntPtr L)
	{
		ToLua.Push(L, 310027);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Insert(IntPtr L)
	{
		ToLua.Push(L, 310277);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_End(IntPtr L)
	{
		ToLua.Push(L, 310279);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PageUp(IntPtr L)
	{
		ToLua.Push(L, 310280);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PageDown(IntPtr L)
	{
		ToLua.Push(L, 310281);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F1(IntPtr L)
	{
		// F1 through F5 use consecutive constants 310282 to 310286, one per key.
		ToLua.Push(L, 310282);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F2(IntPtr L)
	{
		ToLua.Push(L, 310283);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F3(IntPtr L)
	{
		ToLua.Push(L, 310284);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F4(IntPtr L)
	{
		ToLua.Push(L, 310285);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F5(IntPtr L)
	{
		ToLua.Push(L, 310286);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Alpha1(IntPtr L)
	{
		// Alpha1 to Alpha5 use consecutive constants 310049 to 310053; subtracting the 310000
		// offset gives the integer that Push and IntToEnum use for the same member.
		ToLua.Push(L, 310049);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Alpha2(IntPtr L)
	{
		ToLua.Push(L, 310050);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Alpha3(IntPtr L)
	{
		ToLua.Push(L, 310051);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Alpha4(IntPtr L)
	{
		ToLua.Push(L, 310052);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Alpha5(IntPtr L)
	{
		ToLua.Push(L, 310053);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Percent(IntPtr L)
	{
		ToLua.Push(L, 310037);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Plus(IntPtr L)
	{
		ToLua.Push(L, 310043);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Equals(IntPtr L)
	{
		ToLua.Push(L, 310061);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Question(IntPtr L)
	{
		ToLua.Push(L, 310063);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_At(IntPtr L)
	{
		ToLua.Push(L, 310064);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_A(IntPtr L)
	{
		// A to Z run consecutively from 310097 to 310122, one step per letter, so a letter's
		// constant is 310097 plus its zero-based position in the alphabet, giving 310122 for Z.
		ToLua.Push(L, 310097);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_B(IntPtr L)
	{
		ToLua.Push(L, 310098);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_C(IntPtr L)
	{
		ToLua.Push(L, 310099);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_D(IntPtr L)
	{
		ToLua.Push(L, 310100);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_E(IntPtr L)
	{
		ToLua.Push(L, 310101);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_F(IntPtr L)
	{
		ToLua.Push(L, 310102);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_G(IntPtr L)
	{
		ToLua.Push(L, 310103);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_H(IntPtr L)
	{
		ToLua.Push(L, 310104);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_I(IntPtr L)
	{
		ToLua.Push(L, 310105);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_J(IntPtr L)
	{
		ToLua.Push(L, 310106);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_K(IntPtr L)
	{
		ToLua.Push(L, 310107);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_L(IntPtr L)
	{
		ToLua.Push(L, 310108);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_M(IntPtr L)
	{
		ToLua.Push(L, 310109);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_N(IntPtr L)
	{
		ToLua.Push(L, 310110);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_O(IntPtr L)
	{
		ToLua.Push(L, 310111);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_P(IntPtr L)
	{
		ToLua.Push(L, 310112);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Q(IntPtr L)
	{
		ToLua.Push(L, 310113);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_R(IntPtr L)
	{
		ToLua.Push(L, 310114);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_S(IntPtr L)
	{
		ToLua.Push(L, 310115);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_T(IntPtr L)
	{
		ToLua.Push(L, 310116);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_U(IntPtr L)
	{
		ToLua.Push(L, 310117);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_V(IntPtr L)
	{
		ToLua.Push(L, 310118);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_W(IntPtr L)
	{
		ToLua.Push(L, 310119);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_X(IntPtr L)
	{
		ToLua.Push(L, 310120);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Y(IntPtr L)
	{
		ToLua.Push(L, 310121);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Z(IntPtr L)
	{
		ToLua.Push(L, 310122);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LeftControl(IntPtr L)
	{
		ToLua.Push(L, 310306);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Print(IntPtr L)
	{
		ToLua.Push(L, 310316);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Break(IntPtr L)
	{
		ToLua.Push(L, 310318);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Menu(IntPtr L)
	{
		ToLua.Push(L, 310319);
		return 1;
	}

	/// <summary>
	/// Converts a Lua number to a KeyCode and pushes it in the same encoded form, so IntToEnum(97)
	/// yields 310097, the same number get_A pushes.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber gives 0 for a value that is not a number or numeric string, which maps to
		// None's 310000. The cast to int truncates toward zero, so 9.7 becomes 9. The enum cast
		// does not reject integers that name no member.
		UnityEngine.KeyCode arg0 = (UnityEngine.KeyCode)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, 310000 + (int)arg0);
		return 1;
	}
}
