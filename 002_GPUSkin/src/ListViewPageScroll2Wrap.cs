/*
 * Registers ListViewPageScroll2 for Lua, under MonoBehaviour, adding no members of its own.
 */
using LuaInterface;

public class ListViewPageScroll2Wrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ListViewPageScroll2), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
