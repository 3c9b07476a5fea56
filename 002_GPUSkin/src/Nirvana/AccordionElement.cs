// An element of an accordion UI, registered for Lua by Nirvana_AccordionElementWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

namespace Nirvana
{
    public class AccordionElement : MonoBehaviour
    {
    }
}
