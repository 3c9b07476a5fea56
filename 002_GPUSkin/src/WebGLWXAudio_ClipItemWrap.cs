/*
 * Registers WebGLWXAudio.ClipItem with Lua without any fields or methods.
 */
using System;
using LuaInterface;

public class WebGLWXAudio_ClipItemWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(WebGLWXAudio.ClipItem), typeof(System.Object), null);
		L.EndClass();
	}
}
