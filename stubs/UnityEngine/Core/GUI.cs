// Stand-in for Unity's immediate-mode GUI: only the members this project
// calls. Nothing is drawn: each call records its position and text in the frame log; a button is pressed in the frame
// the left mouse button goes up over it.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static partial class GUI
    {
        public static void Label(Rect position, string text) => FrameLog.Add($"GUI.Label({position}, {text})");
        public static bool Button(Rect position, string text)
        {
            FrameLog.Add($"GUI.Button({position}, {text})");
            // GUI rects count y from the top of the screen, the mouse position from the bottom.
            var mouse = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }
    }
}
