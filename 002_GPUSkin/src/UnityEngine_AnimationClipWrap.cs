/*
 * Registers AnimationClip with Lua, based on UnityEngine.Object, without members.
 */
using LuaInterface;

public class UnityEngine_AnimationClipWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AnimationClip), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
