// The publishing channel's agent, registered for Lua by Nirvana_ChannelAgentWrap as a static library.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public static class ChannelAgent
    {
    }
}
