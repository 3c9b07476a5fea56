/*
 * Registers UnityEvent<float> for Lua beneath UnityEventBase under the explicit name
 * UnityEvent_float, without members.
 */
using LuaInterface;

public class UnityEngine_Events_UnityEvent_floatWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Events.UnityEvent<float>), typeof(UnityEngine.Events.UnityEventBase), "UnityEvent_float");
		L.EndClass();
	}
}
