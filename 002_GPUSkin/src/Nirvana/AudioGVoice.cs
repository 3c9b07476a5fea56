// GVoice voice chat, registered for Lua by Nirvana_AudioGVoiceWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class AudioGVoice
    {
    }
}
