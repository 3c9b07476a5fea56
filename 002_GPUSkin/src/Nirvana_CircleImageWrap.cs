/*
 * Registers Nirvana.CircleImage with Lua as a UI Image subclass, no members.
 */
using LuaInterface;

public class Nirvana_CircleImageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.CircleImage), typeof(UnityEngine.UI.Image));
		L.EndClass();
	}
}
