// Stand-in for Unity's immediate-mode GUI and Mathf.Max over many values: only the members this project
// calls. Nothing is drawn and, with no pointer, no button is ever pressed.
namespace UnityEngine
{
    public static partial class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => false;
    }

    public static partial class Mathf
    {
        public static float Max(params float[] values)
        {
            if (values.Length == 0) return 0f;
            float m = values[0];
            foreach (var v in values) m = v > m ? v : m;
            return m;
        }
    }
}
