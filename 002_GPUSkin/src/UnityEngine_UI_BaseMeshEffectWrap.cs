/*
 * Registers BaseMeshEffect for Lua beneath UIBehaviour and adds no members in this registration.
 */
using LuaInterface;

public class UnityEngine_UI_BaseMeshEffectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.BaseMeshEffect), typeof(UnityEngine.EventSystems.UIBehaviour));
		L.EndClass();
	}
}
