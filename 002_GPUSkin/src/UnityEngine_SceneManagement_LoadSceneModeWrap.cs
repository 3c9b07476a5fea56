/*
 * Registers the LoadSceneMode enum with Lua through the generic enum helper.
 */
using LuaInterface;

public class UnityEngine_SceneManagement_LoadSceneModeWrap
{
	public static void Register(LuaState L)
	{
		LuaBinder.RegEnum<UnityEngine.SceneManagement.LoadSceneMode>(L);
	}
}
