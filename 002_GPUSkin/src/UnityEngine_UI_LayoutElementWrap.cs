/*
 * Registers LayoutElement for Lua beneath UIBehaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_UI_LayoutElementWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.LayoutElement), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
