/*
 * Gives every override canvas created through UGUIStartup a CanvasGroup and a MainCameraCullUI. It
 * keeps the live MainCameraCullUI components in cullUISet so that SetAllForceRenderingOff can
 * reach all of them.
 */
namespace SrpEngine.WebGL
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class MainCamerCullUIs
    {
        public static HashSet<MainCameraCullUI> cullUISet = new HashSet<MainCameraCullUI>();
        private static bool isInitialized;

        /// <summary>
        /// Registers the canvas callback only once. OnGameStop unregisters it and allows Initialize
        /// to run again.
        /// </summary>
        public static void Initialize()
        {
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;
            UGUIStartup.SetCreateOverrideCanvasCallback(OnCreateOverrideCanvasCallback);
        }

        public static void OnGameStop()
        {
            isInitialized = false;
            UGUIStartup.SetCreateOverrideCanvasCallback(null);
        }

        public static void AddCullUI(MainCameraCullUI cullUIs)
        {
            cullUISet.Add(cullUIs);
        }

        public static void RemoveCullUI(MainCameraCullUI cullUIs)
        {
            cullUISet.Remove(cullUIs);
        }

        public static void SetAllForceRenderingOff(bool forceRenderingOff)
        {
            foreach (var cullUIs in cullUISet)
            {
                cullUIs.SetAllForceRenderingOff(forceRenderingOff);
            }
        }

        private static void OnCreateOverrideCanvasCallback(Canvas canvas)
        {
            if (null == canvas)
            {
                return;
            }

            GameObject go = canvas.gameObject;
            if ((null != go) && (null == go.GetComponent<MainCameraCullUI>()))
            {
                // The CanvasGroup is ensured first because MainCameraCullUI fades the canvas
                // through it. The new component then adds itself to cullUISet from Awake.
                go.GetOrAddComponent<CanvasGroup>();
                go.AddComponent<MainCameraCullUI>();
            }
        }
    }
}
