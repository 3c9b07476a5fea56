/*
 * Registers Nirvana.ChannelUserInfo with Lua as a plain object class, no members.
 */
using LuaInterface;

public class Nirvana_ChannelUserInfoWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.ChannelUserInfo), typeof(object));
		L.EndClass();
	}
}
