/*
 * Registers UIFollowDistance with Lua as a MonoBehaviour subclass, without members.
 */
using LuaInterface;

public class UIFollowDistanceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIFollowDistance), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
