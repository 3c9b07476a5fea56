// The channel's user record, registered for Lua by Nirvana_ChannelUserInfoWrap.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public class ChannelUserInfo
    {
    }
}
