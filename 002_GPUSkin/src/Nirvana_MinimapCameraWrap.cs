/*
 * Registers Nirvana.MinimapCamera with Lua as a MonoBehaviour subclass, no members.
 */
using LuaInterface;

public class Nirvana_MinimapCameraWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.MinimapCamera), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
