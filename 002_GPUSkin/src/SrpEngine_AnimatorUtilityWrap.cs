using LuaInterface;

public class SrpEngine_AnimatorUtilityWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.AnimatorUtility), typeof(object));
		L.EndClass();
	}
}
