/*
 * Registers Nirvana.AudioItem with Lua as a plain object class, no members.
 */
using LuaInterface;

public class Nirvana_AudioItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AudioItem), typeof(object));
		L.EndClass();
	}
}
