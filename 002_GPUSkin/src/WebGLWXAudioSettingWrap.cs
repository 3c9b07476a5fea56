/*
 * Registers this audio settings type with Lua under ScriptableObject as its base, adding no
 * members of its own.
 */
using LuaInterface;

public class WebGLWXAudioSettingWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLWXAudioSetting), typeof(UnityEngine.ScriptableObject), null);
		L.EndClass();
	}
}
