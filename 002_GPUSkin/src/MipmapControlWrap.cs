/*
 * Registers MipmapControl with Lua as a MonoBehaviour subclass that exposes no members.
 */
using LuaInterface;
using UnityEngine;

public class MipmapControlWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MipmapControl), typeof(MonoBehaviour), null);
		L.EndClass();
	}
}
