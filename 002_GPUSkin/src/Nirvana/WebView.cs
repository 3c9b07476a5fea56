/*
 * Opens a web page outside the game, in the platform's browser.
 */
using UnityEngine;

namespace Nirvana
{
    public static class WebView
    {
        public static void Open(string url)
        {
            Application.OpenURL(url);
        }
    }
}
