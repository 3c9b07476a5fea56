// A UI gradient component, registered for Lua by Nirvana_UIGradientWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

namespace Nirvana
{
    public class UIGradient : MonoBehaviour
    {
    }
}
