/*
 * Registers Nirvana.ListView with Lua as a MonoBehaviour subclass, no members.
 */
using LuaInterface;

public class Nirvana_ListViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.ListView), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
