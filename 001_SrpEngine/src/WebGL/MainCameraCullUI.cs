/*
 * Hides its canvas by setting the CanvasGroup alpha to 0 while the main camera is disabled or
 * rendering is forced off, and sets alpha back to 1 otherwise.
 */
namespace SrpEngine.WebGL
{
    using UnityEngine;

    public class MainCameraCullUI : MonoBehaviour
    {
        private bool isCulling;
        private bool forceRenderingOff;
        /// <summary>
        /// Set when either input changes, so the CanvasGroup is looked up and written only on the
        /// frame after a change.
        /// </summary>
        private bool isDirty;

        private void Awake()
        {
            MainCamerCullUIs.AddCullUI(this);
        }

        private void OnDestroy()
        {
            MainCamerCullUIs.RemoveCullUI(this);
        }

        public void SetAllForceRenderingOff(bool forceRenderingOff)
        {
            if (this.forceRenderingOff != forceRenderingOff)
            {
                this.forceRenderingOff = forceRenderingOff;
                this.isDirty = true;
            }
        }

        private void Update()
        {
            bool isMainCameraEnable = Cameras.IsMainCameraEnable();
            bool isCulling = !isMainCameraEnable;
            if (isCulling != this.isCulling)
            {
                this.isCulling = isCulling;
                this.isDirty = true;
            }

            if (this.isDirty)
            {
                this.isDirty = false;
                CanvasGroup cg = base.GetComponent<CanvasGroup>();
                if (null != cg)
                {
                    cg.alpha = isCulling || forceRenderingOff ? 0f : 1f;
                }
            }
        }
    }
}
