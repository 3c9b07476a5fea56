// The minimap's camera component, registered for Lua by Nirvana_MinimapCameraWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

namespace Nirvana
{
    public class MinimapCamera : MonoBehaviour
    {
    }
}
