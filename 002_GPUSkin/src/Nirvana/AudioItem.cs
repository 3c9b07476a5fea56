// An audio entry, registered for Lua by Nirvana_AudioItemWrap.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public class AudioItem
    {
    }
}
