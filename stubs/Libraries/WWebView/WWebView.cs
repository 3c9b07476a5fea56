// Stand-in for WWebView (ICODES.STUDIO.WWebView): only the members this project calls.
// There is no browser window: layout and scripts have nothing to act on, and a navigation completes on the next frame.
using UnityEngine;

namespace ICODES.STUDIO.WWebView
{
    public partial class WWebView : MonoBehaviour
    {
        public delegate void NavigationCompletedDelegate(WWebView webView, string url);
        public event NavigationCompletedDelegate OnNavigationCompleted;

        public string url { get; private set; }
        bool m_pending;

        public void Navigate(string url) { this.url = url; m_pending = true; }
        public void SetWindowLayout(int left, int top, int right, int bottom, int width, int height) { }
        public void EvaluateJavaScript(string javaScript) { }
        public void Destroy() => Object.Destroy(this);

        void Update()
        {
            if (!m_pending) return;
            m_pending = false;
            OnNavigationCompleted?.Invoke(this, url);
        }
    }

    public static partial class WWebViewSystem
    {
        public static void GameExit() { }
    }
}
