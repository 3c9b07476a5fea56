/*
 * Registers ConstraintSource with Lua with no base type and no members.
 */
using LuaInterface;

public class UnityEngine_Animations_ConstraintSourceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Animations.ConstraintSource), null);
		L.EndClass();
	}
}
