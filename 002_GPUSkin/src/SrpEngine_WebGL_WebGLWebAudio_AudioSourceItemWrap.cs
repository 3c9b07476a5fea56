/*
 * Registers the audio-source item type with Lua as an Object-based class that exposes no members.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLWebAudio_AudioSourceItemWrap
{
	public static void Register(LuaState L)
	{
        L.BeginClass(typeof(SrpEngine.WebGL.WebGLWebAudio.AudioSourceItem), typeof(System.Object), null);
		L.EndClass();
	}
}
