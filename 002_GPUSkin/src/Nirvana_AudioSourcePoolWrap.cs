/*
 * Registers Nirvana.AudioSourcePool with Lua as a MonoBehaviour subclass, no members.
 */
using LuaInterface;

public class Nirvana_AudioSourcePoolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AudioSourcePool), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
