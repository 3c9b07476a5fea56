// Stand-in for Unity's immediate-mode GUI: only the members this project
// calls. Nothing is drawn and, with no pointer, no button is ever pressed.
namespace UnityEngine
{
    public static partial class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => false;
    }
}
