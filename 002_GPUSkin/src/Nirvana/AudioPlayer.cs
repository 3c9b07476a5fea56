// Recorded voice playback, registered for Lua by Nirvana_AudioPlayerWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class AudioPlayer
    {
    }
}
