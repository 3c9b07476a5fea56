/*
 * Registers PCPlatform with Lua as a System.Object subclass that exposes no members.
 */
using System;
using LuaInterface;

public class PCPlatformWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(PCPlatform), typeof(System.Object));
		L.EndClass();
	}
}
