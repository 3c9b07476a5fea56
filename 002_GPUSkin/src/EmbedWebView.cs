/*
 * Shows one embedded web page at a time over a dimmed overlay with a close button, all kept in
 * static fields. Open creates or reuses the view, navigates it, builds the overlay once under
 * GameRoot/UILayer and lays both out. Update must be called every frame to keep the layout in step
 * with the screen size. Completed navigations are passed to a single script callback.
 * DisableWebView tears down the view and overlay, and Close also removes the host GameObject.
 */
using ICODES.STUDIO.WWebView;
using UnityEngine;
using UnityEngine.UI;

public static class EmbedWebView
{
    private static WWebView webView;
    private static GameObject webViewObj;

    private static GameObject overlayObj;   //半透明背景
    private static GameObject closeBtnObj;  //关闭按钮

    private static System.Action<string> OnCallBack;

    /// <summary>
    /// Left/Top/Right/Bottom go unchanged to SetWindowLayout; Width and Height are design-size
    /// values that OnResize scales to the screen.
    /// </summary>
    public struct WebSizeParam
    {
        public int Left
        {
            get; set;
        }

        public int Top
        {
            get; set;
        }
        public int Right
        {
            get; set;
        }
        public int Bottom
        {
            get; set;
        }
        public int Width
        {
            get; set;
        }
        public int Height
        {
            get; set;
        }

        public WebSizeParam(int left, int top, int right, int bottom, int width, int height)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            Width = width;
            Height = height;
        }
    }

    private static WebSizeParam webSizeParam;
    

    /// <summary>
    /// The old handler is removed before it is added again, so calling Open repeatedly never leaves
    /// the callback subscribed more than once.
    /// </summary>
    public static void Open(string url, int left, int top, int right, int bottom, int width, int height)
    {
        if (webView == null)
        {
            if (webViewObj == null)
            {
                webViewObj = new GameObject("EmbedWebView");
            }
            // Reuses a WWebView already on the host object, or adds one.
            webView = webViewObj.GetComponent<WWebView>();
            if (webView == null)
            {
                webView = webViewObj.AddComponent<WWebView>();
            }
        } 
        webView.Navigate(url);
        webView.OnNavigationCompleted -= OnStartNavigation;
        webView.OnNavigationCompleted += OnStartNavigation;

        webSizeParam = new WebSizeParam(left, top, right, bottom, width, height);

        // The overlay and close button are built only on the first Open after a teardown; later
        // calls just re-navigate and relayout.
        if (overlayObj == null)
        {
            var uiLayer = GameObject.Find("GameRoot/UILayer");
            var prefab = Resources.Load<GameObject>("prefabs/embedwebview/EmbedWebViewOverlay");
            overlayObj = Object.Instantiate(prefab);
            overlayObj.transform.SetParent(uiLayer.transform);
            closeBtnObj = overlayObj.GetComponent<Nirvana.UINameTable>().Find("CloseBtn");
            closeBtnObj.GetComponent<Button>().onClick.AddListener(() => 
            {
                EmbedWebView.Close();
            });
        }
        OnResize();
    }

    //记录老的宽和高
    private static int oldWebWidth = 0;
    private static int oldWebHeight = 0;
    private static int oldCloseBtnPosX = 0;
    private static int oldCloseBtnPosY = 0;

    /// <summary>
    /// Scales the design size by the smaller of the two screen ratios to keep the page's aspect.
    /// For example, a 2668x1536 screen gives ratios 2 and 2, so Width 800 becomes 1600. The cached
    /// old values skip relayout when nothing changed, since this runs every frame.
    /// </summary>
    private static void OnResize()
    {
        int realWebWidth = 0;
        int realWebHeight = 0;

        float multiX = Screen.width / 1334.0f;
        float multiY = Screen.height / 768.0f;
        if (webView != null)
        {
            float multi = Mathf.Min(multiX, multiY);
            realWebWidth = (int)(webSizeParam.Width * multi);
            realWebHeight = (int)(webSizeParam.Height * multi);
            if (realWebWidth != oldWebWidth || realWebHeight != oldWebHeight)
            {
                oldWebWidth = realWebWidth;
                oldWebHeight = realWebHeight;
                webView.SetWindowLayout(webSizeParam.Left, webSizeParam.Top, webSizeParam.Right, webSizeParam.Bottom, realWebWidth, realWebHeight);
            }
        }
        //设置关闭按键的位置，挪到网页的右上角
        if (overlayObj != null && closeBtnObj != null)
        {
            //最大的网页宽度即为全屏的1334
            //保持发布背景时高度一致
            var overlayRectTransform = overlayObj.GetComponent<RectTransform>();
            var closeRectTransform = closeBtnObj.GetComponent<RectTransform>();
            var multi = overlayRectTransform.rect.height / 768.0f;
            // Converts half the page size back into UI units and adds half the button size. On a
            // 1334x768 screen with a 768-high overlay, a 1000x600 page and a 100x60 button give
            // (550, 330), which pushes the button past the page's top-right corner. realWebWidth /
            // 2 is integer division.
            int realCloseBtnPosX = (int)(realWebWidth / 2 / multiX + closeRectTransform.rect.width / 2);
            int realCloseBtnPosY = (int)(realWebHeight / 2 / multiY * multi + closeRectTransform.rect.height / 2);
            if (realCloseBtnPosX != oldCloseBtnPosX || realCloseBtnPosY != oldCloseBtnPosY)
            {
                oldCloseBtnPosX = realCloseBtnPosX;
                oldCloseBtnPosY = realCloseBtnPosY;
                closeRectTransform.anchoredPosition = new Vector2(realCloseBtnPosX, realCloseBtnPosY);
            }
        }
    }
    //lua回调点击事件
    private static void OnStartNavigation(WWebView webView, string url)
    {
        // Fires after a navigation completes; blank pages are skipped, so only real URLs reach the
        // script.
        if (OnCallBack != null && !url.Contains("about:blank"))
        {
            OnCallBack(url);
        }
    }

    /// <summary>
    /// A static method rather than a Unity message, so it runs only when some caller invokes it
    /// each frame.
    /// </summary>
    public static void Update()
    {
        OnResize();
    }



    //添加远程回调事件。
    public static void AddListener(System.Action<string> onCallBack)
    {
        // Assignment replaces any earlier callback; only one listener is kept.
        OnCallBack = onCallBack;
    }

    public static void ShowTip(string tips)
    {
        if (webView != null)
        {
            // The string is run as JavaScript in the page; this is a no-op when no view is open.
            webView.EvaluateJavaScript(tips);
        }
    }

    /// <summary>
    /// The cached sizes are reset to zero so the next Open always applies a fresh layout. The host
    /// GameObject is kept for reuse.
    /// </summary>
    public static void DisableWebView()
    {
        if (webView != null)
        {
            webView.OnNavigationCompleted -= OnStartNavigation;
            webView.Destroy();
            webView = null;
        }
        if (overlayObj != null)
        {
            Object.Destroy(overlayObj);
            overlayObj = null;
            closeBtnObj = null;
            oldWebWidth = 0;
            oldWebHeight = 0;
            oldCloseBtnPosX = 0;
            oldCloseBtnPosY = 0;
        }
    }

    public static void Close()
    {
        DisableWebView();
        if (webViewObj != null)
        {
            Object.Destroy(webViewObj);
            webViewObj = null;
        }
    }
    //游戏thread退出的时候调用，父进程挂掉子进程容易崩
    [LuaInterface.NoToLua]
    public static void GameExit()
    {
        ICODES.STUDIO.WWebView.WWebViewSystem.GameExit();
    }
}
