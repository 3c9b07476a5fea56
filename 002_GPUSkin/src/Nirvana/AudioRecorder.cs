// Voice recording, registered for Lua by Nirvana_AudioRecorderWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class AudioRecorder
    {
    }
}
