// Second page-scroll component beside ListViewPageScroll, registered for Lua by ListViewPageScroll2Wrap.
// Only the wrap names it: it has no members here.
using UnityEngine;

public class ListViewPageScroll2 : MonoBehaviour
{
}
