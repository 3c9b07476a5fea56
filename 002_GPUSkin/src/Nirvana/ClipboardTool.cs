// The system clipboard, registered for Lua by Nirvana_ClipboardToolWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class ClipboardTool
    {
    }
}
