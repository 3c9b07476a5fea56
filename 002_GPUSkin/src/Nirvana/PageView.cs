// A paged view beside ListView, registered for Lua by Nirvana_PageViewWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

namespace Nirvana
{
    public class PageView : MonoBehaviour
    {
    }
}
