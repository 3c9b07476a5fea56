/*
 * Registers List<string> with Lua under the name List_string, exposing no members.
 */
using LuaInterface;

public class System_Collections_Generic_List_stringWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(System.Collections.Generic.List<string>), typeof(object), "List_string");
		L.EndClass();
	}
}
