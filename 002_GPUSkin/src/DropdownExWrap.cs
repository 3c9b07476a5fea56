/*
 * Registers DropdownEx for Lua as a Dropdown subclass, adding no members.
 */
using UnityEngine;
using LuaInterface;

public class DropdownExWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(DropdownEx), typeof(UnityEngine.UI.Dropdown), null);
		L.EndClass();
	}
}
