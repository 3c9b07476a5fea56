/*
 * Registers this audio class's nested ClipItem type with Lua as a memberless handle.
 */
using System;
using LuaInterface;

public class WebGLOPPOAudio_ClipItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLOPPOAudio.ClipItem), typeof(System.Object), null);
		L.EndClass();
	}
}
