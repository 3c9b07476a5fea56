/*
 * Registers WebGLTouch with Lua as a class that exposes no callable members.
 */
using System;
using LuaInterface;

public class WebGLTouchWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLTouch), typeof(System.Object), null);
		L.EndClass();
	}
}
