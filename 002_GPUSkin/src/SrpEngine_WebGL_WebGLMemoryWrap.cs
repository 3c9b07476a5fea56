/*
 * Registers WebGLMemory for Lua as an object class with no members.
 */
using System;
using LuaInterface;

public class SrpEngine_WebGL_WebGLMemoryWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SrpEngine.WebGL.WebGLMemory), typeof(System.Object));
		L.EndClass();
	}
}
