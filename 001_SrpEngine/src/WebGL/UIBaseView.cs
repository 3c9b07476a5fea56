/*
 * Holds per-view state that UIBaseViews reads for full-screen mask and background rendering. The
 * view registers itself on Awake, OnOpen, OnClose and OnDestroy. Setters that change how the mask
 * looks mark UIBaseViews dirty so it can recompute. IsInScreen reports whether the Root child is
 * placed on screen and the view is not closing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SrpEngine.WebGL
{
    // WebGL版支持：屏幕截图遮罩优化（目前只支持RectMask2D，也不能使用Mask）
    // WebGL版支持：全屏遮罩合并材质（目前只支持RectMask2D，也不能使用Mask）
    public class UIBaseView : MonoBehaviour
    {
        [SerializeField]
        private RawImage maskBg; // 使用不半透明画面遮挡

        private bool isFullScreen = false; // 是否使用全屏黑遮罩优化
        private bool isUseFullScreenBackground = false; // 是否使用全屏背景
        private bool isMaskBgHistoryActive = false; // 黑遮罩只要激活一次就永久有效，实际生效顺序，需要查看IsInScreen()
        private bool isMaskBgActive = false;
        private int bgType = 0; // 0-使用正常黑背景，1-使用不半透明快照，2-使用快照材质化后降低性能

        private Transform rootTrans; // 可能表现在屏幕外
        private bool isClosing; // 正在动画中关闭
        private Canvas m_Canvas;

        private void Awake()
        {
            UIBaseViews.OnViewAwake(this);
            // Stays null when no child is named Root, and IsInScreen then always returns false.
            rootTrans = transform.Find("Root");
        }

        private void OnDestroy()
        {
            rootTrans = null;
            isClosing = false;
            UIBaseViews.OnViewDestroy(this);
        }

        public void OnOpen()
        {
            UIBaseViews.OnViewEnable(this);
        }

        public void OnClose()
        {
            isClosing = false;
            UIBaseViews.OnViewDisable(this);
        }

        public Canvas canvas
        {
            get
            {
                // Looked up lazily and cached; Unity's null check also re-fetches once the cached
                // component is destroyed.
                if (m_Canvas == null)
                {
                    m_Canvas = GetComponent<Canvas>();
                }
                return m_Canvas;
            }
        }

        // 设置视频全屏背景图
        public void SetIsUseFullScreenBackground(bool value)
        {
            this.isUseFullScreenBackground = value;
            UIBaseViews.SetFullScreenBackgroundDirty();
        }

        // 返回设置视频全屏背景图
        public bool IsUseFullScreenBackground()
        {
            return this.isUseFullScreenBackground;
        }

        public int GetCanvasOrder()
        {
            return canvas.sortingOrder;
        }

        public bool IsMaskBgHistoryActive()
        {
            return this.isMaskBgHistoryActive;
        }

        public bool IsMaskBgActive()
        {
            return this.isMaskBgActive;
        }

        // 永久失去了全屏遮罩优化的资格，只有坚守到最后才会生效
        public void SetMaskBgActive(bool isActive)
        {
            // The history flag is sticky: once true it never goes back to false, even when the
            // mask is turned off.
            if (isActive)
            {
                this.isMaskBgHistoryActive = true;
            }
            this.isMaskBgActive = isActive;
            maskBg.gameObject.SetActive(isActive);
            // Turning the mask off also marks the view as closing, so IsInScreen returns false
            // until OnClose or OnDestroy resets it.
            if (!isActive)
            {
                isClosing = true;
            }

            UIBaseViews.SetMaskRenderingDirty();
        }

        public bool IsInScreen()
        {
            if (null == rootTrans)
            {
                return false;
            }
            if (isClosing)
            {
                return false;
            }
            // Views parked at -10000 or further on either local axis count as off screen; for
            // example, x = -10000 with y = 0 returns false.
            if ((rootTrans.localPosition.x <= -10000f) || (rootTrans.localPosition.y <= -10000f))
            {
                return false;
            }
            return true;
        }

        public void SetIsFullScreen(bool value)
        {
            // Marks dirty only on an actual change, unlike SetMaskBgAlpha, which marks dirty on
            // every call.
            if (this.isFullScreen != value)
            {
                isFullScreen = value;
                UIBaseViews.SetMaskRenderingDirty();
            }
        }

        public void SetBgType(int value)
        {
            if (this.bgType != value)
            {
                bgType = value;
                UIBaseViews.SetMaskRenderingDirty();
            }
        }

        public int GetBgType()
        {
            return this.bgType;
        }

        public void SetMaskBgAlpha(float alpha)
        {
            // The color is always black; only the alpha varies.
            maskBg.color = new Color(0, 0, 0, alpha);
            UIBaseViews.SetMaskRenderingDirty();
        }

        public float GetMaskBgAlpha()
        {
            return maskBg.color.a;
        }

        public void SetMaskBgIsForceRenderingOff(bool isForceRenderingOff)
        {
            maskBg.SetIsForceRenderingOff(isForceRenderingOff);
        }
    }
}
