/*
 * Exposes the trail-renderer controller to Lua as a MonoBehaviour-derived type with no members.
 */
using LuaInterface;

public class TrailRendererControllerWrap
{
	public static void Register(LuaState L)
	{
        L.BeginClass(typeof(TrailRendererController), typeof(UnityEngine.MonoBehaviour), null);
		L.EndClass();
	}
}
