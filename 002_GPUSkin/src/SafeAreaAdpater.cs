/*
 * Fits a UI panel's RectTransform into the screen's safe area (away from notches and rounded
 * corners), as WebGLDevice reports it. The area is checked every frame; when it changes, all
 * adapters refit and the one safe-area callback set from Lua runs. Bind adds an adapter to an
 * object that has none.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class SafeAreaAdpater : MonoBehaviour
{
    private static Action safeAreaChanged;
    private static Rect lastArea;

    private Rect appliedArea;

    public static void SetSafeAreaChangeCallBack(Action callback)
    {
        safeAreaChanged = callback;
    }

    public static SafeAreaAdpater Bind(GameObject go) => go.GetOrAddComponent<SafeAreaAdpater>();

    private void OnEnable()
    {
        appliedArea = default;
        Refresh();
    }

    private void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        Rect area;
        int width, height;
        WebGLDevice.GetScreenSafeArea(out area, out width, out height);
        if (width <= 0 || height <= 0) return;

        // The first adapter to notice a new area runs the callback, once for all adapters.
        if (area != lastArea)
        {
            bool first = lastArea.width <= 0;
            lastArea = area;
            if (!first) safeAreaChanged?.Invoke();
        }
        if (area == appliedArea) return;
        appliedArea = area;

        var rt = (RectTransform)transform;
        rt.anchorMin = new Vector2(area.xMin / width, area.yMin / height);
        rt.anchorMax = new Vector2(area.xMax / width, area.yMax / height);
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }
}
