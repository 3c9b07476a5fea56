// Unsigned 64-bit helpers for Lua, registered by LuaUInt64Wrap as a static library.
// Only the wrap names it: it has no members here.
public static class LuaUInt64
{
}
