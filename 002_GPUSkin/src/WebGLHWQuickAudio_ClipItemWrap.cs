/*
 * Registers the nested ClipItem type with Lua as an opaque handle type with no members.
 */
using System;
using LuaInterface;

public class WebGLHWQuickAudio_ClipItemWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLHWQuickAudio.ClipItem), typeof(System.Object), null);
		L.EndClass();
	}
}
