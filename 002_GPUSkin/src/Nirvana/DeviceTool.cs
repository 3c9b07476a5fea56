/*
 * Device queries: the screen's safe area in pixels together with the screen resolution.
 */
using UnityEngine;

namespace Nirvana
{
    public static class DeviceTool
    {
        public static void GetScreenSafeAreaFix(out Rect rect, out int resolution_width, out int resolution_height)
        {
            resolution_width = Screen.width;
            resolution_height = Screen.height;
            rect = Screen.safeArea;
            // A safe area reported as empty or beyond the screen falls back to the whole screen.
            if (rect.width <= 0 || rect.height <= 0 || rect.xMax > resolution_width || rect.yMax > resolution_height)
            {
                rect = new Rect(0, 0, resolution_width, resolution_height);
            }
        }
    }
}
