// Editor-side resource loading, registered for Lua by EditorResourceMgrWrap as a static library.
// Only the wrap names it: it has no members here.
public static class EditorResourceMgr
{
}
