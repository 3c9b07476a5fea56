/* Generate By ToLua
 * Don't Edit This File!
 */
public class WebGLByteGameAudio_ClipItemWrap
{
	/// <summary>
	/// ClipItem is registered with no members, so scripts can hold it and pass it back but cannot
	/// inspect it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(WebGLByteGameAudio.ClipItem), typeof(object));
		L.EndClass();
	}
}
