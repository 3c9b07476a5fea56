/*
 * Registers AudioMixer for Lua under Object and adds no members of its own.
 */
using LuaInterface;

public class UnityEngine_Audio_AudioMixerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Audio.AudioMixer), typeof(UnityEngine.Object));
		L.EndClass();
	}
}
