/*
 * Registers Nirvana.UIGradient with Lua as a MonoBehaviour subclass, no members.
 */
using LuaInterface;

public class Nirvana_UIGradientWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.UIGradient), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
