// A UI follow component beside UIFollowTarget, registered for Lua by UIFollowDistanceWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

public class UIFollowDistance : MonoBehaviour
{
}
