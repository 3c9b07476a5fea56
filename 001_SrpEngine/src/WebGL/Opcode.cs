/*
 * Byte-sized frame opcodes for text, binary and close frames, using the websocket wire values.
 */
namespace SrpEngine.WebGL
{
	public enum Opcode : byte
	{
		Text = 0x1,
		Binary = 0x2,
		Close = 0x8
	}
}
