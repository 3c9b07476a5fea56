/*
 * Registers the Scene struct with Lua with no base type and no members.
 */
using LuaInterface;

public class UnityEngine_SceneManagement_SceneWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.SceneManagement.Scene), null);
		L.EndClass();
	}
}
