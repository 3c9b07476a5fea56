using UnityEngine;

/// <summary>
/// Lua hook
/// </summary>
public class WebGLLuaHook
{
	
}
