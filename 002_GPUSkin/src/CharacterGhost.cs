// A character ghost component, registered for Lua by CharacterGhostWrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

public class CharacterGhost : MonoBehaviour
{
}
