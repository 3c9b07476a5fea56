// A circular UI image, registered for Lua by Nirvana_CircleImageWrap.
// Only the wrap names it: it has no members here.
namespace Nirvana
{
    public class CircleImage : UnityEngine.UI.Image
    {
    }
}
