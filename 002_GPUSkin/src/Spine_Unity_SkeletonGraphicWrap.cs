/*
 * Registers SkeletonGraphic with Lua as a MaskableGraphic subclass, exposing no members.
 */
using LuaInterface;

public class Spine_Unity_SkeletonGraphicWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Spine.Unity.SkeletonGraphic), typeof(UnityEngine.UI.MaskableGraphic));
		L.EndClass();
	}
}
