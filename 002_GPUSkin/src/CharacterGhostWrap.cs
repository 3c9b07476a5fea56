/*
 * Registers CharacterGhost for Lua under MonoBehaviour, with no members of its own.
 */
using LuaInterface;

public class CharacterGhostWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CharacterGhost), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
