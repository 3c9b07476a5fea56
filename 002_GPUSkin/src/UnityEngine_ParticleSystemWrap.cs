/*
 * Registers ParticleSystem for Lua under Component and adds no members here.
 */
using LuaInterface;

public class UnityEngine_ParticleSystemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ParticleSystem), typeof(UnityEngine.Component));
		L.EndClass();
	}
}
