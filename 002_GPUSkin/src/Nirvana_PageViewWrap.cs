/*
 * Registers Nirvana.PageView with Lua as a MonoBehaviour subclass, no members.
 */
using LuaInterface;

public class Nirvana_PageViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.PageView), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
