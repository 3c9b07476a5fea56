// Stand-in for WWebView (ICODES.STUDIO.WWebView): only the members this project calls.
// There is no browser window: layout and scripts have nothing to act on, and a navigation completes on the next frame.
using UnityEngine;

namespace ICODES.STUDIO.WWebView
{
    public partial class WWebView : MonoBehaviour
    {
        public delegate void NavigationCompletedDelegate(WWebView webView, string url);
        public event NavigationCompletedDelegate OnNavigationCompleted;

        string m_url;
        bool m_pending;

        public void Navigate(string url) { m_url = url; m_pending = true; }
        public void SetWindowLayout(int left, int top, int right, int bottom, int width, int height) { }
        public void EvaluateJavaScript(string javaScript) { }
        public void Destroy() => Object.Destroy(this);

        void Update()
        {
            if (!m_pending) return;
            m_pending = false;
            OnNavigationCompleted?.Invoke(this, m_url);
        }
    }

    public static partial class WWebViewSystem
    {
        public static void GameExit() { }
    }
}
