// Stand-in for Unity's immediate-mode GUI: only the members this project
// calls. Nothing is drawn: each call records its position and text in the frame log; with no pointer, no
// button is ever pressed.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static partial class GUI
    {
        public static void Label(Rect position, string text) => FrameLog.Add($"GUI.Label({position}, {text})");
        public static bool Button(Rect position, string text)
        {
            FrameLog.Add($"GUI.Button({position}, {text})");
            return false;
        }
    }
}
