/*
 * Registers Nirvana.AccordionElement with Lua as a MonoBehaviour subclass exposing no members.
 */
using LuaInterface;

public class Nirvana_AccordionElementWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Nirvana.AccordionElement), typeof(UnityEngine.MonoBehaviour));
		L.EndClass();
	}
}
