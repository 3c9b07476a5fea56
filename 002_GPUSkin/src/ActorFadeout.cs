// An actor component, registered for Lua by ActorFadeoutWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

public class ActorFadeout : MonoBehaviour
{
}
