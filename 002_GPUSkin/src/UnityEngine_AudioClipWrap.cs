/*
 * Registers AudioClip for Lua as a subclass of Object and adds no members.
 */
using LuaInterface;

public class UnityEngine_AudioClipWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AudioClip), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
