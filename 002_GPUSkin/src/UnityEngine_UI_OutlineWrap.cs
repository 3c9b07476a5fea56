/// <summary>
/// Registers Outline with Shadow as its base and with no members of its own.
/// </summary>
public class UnityEngine_UI_OutlineWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Outline), typeof(UnityEngine.UI.Shadow), null);
		L.EndClass();
	}
}
