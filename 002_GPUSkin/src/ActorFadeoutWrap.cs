/*
 * Registers ActorFadeout for Lua under MonoBehaviour, with no members of its own.
 */
using LuaInterface;

public class ActorFadeoutWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ActorFadeout), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
