// A pool of audio sources, registered for Lua by Nirvana_AudioSourcePoolWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

namespace Nirvana
{
    public class AudioSourcePool : MonoBehaviour
    {
    }
}
