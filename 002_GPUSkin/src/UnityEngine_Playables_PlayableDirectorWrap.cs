/*
 * Registers PlayableDirector for Lua beneath Behaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_Playables_PlayableDirectorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Playables.PlayableDirector), typeof(UnityEngine.Behaviour));
		L.EndClass();
	}
}
