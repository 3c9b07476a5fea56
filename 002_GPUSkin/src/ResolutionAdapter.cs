/*
 * Sets the CanvasScaler to match height on screens wider than the reference aspect and to match
 * width otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
[ExecuteInEditMode]
public sealed class ResolutionAdapter : MonoBehaviour
{
    Canvas canvas;
    CanvasScaler scaler = null;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        if (null == canvas || !canvas.isRootCanvas)
        {
            return;
        }
        AdaptResolution();
    }

    void Update()
    {
        AdaptResolution();
    }

    void AdaptResolution()
    {
        if (null == scaler)
        {
            scaler = GetComponent<CanvasScaler>();
        }

        // Example: reference 1080x1920 (0.5625) on a 1080x2400 screen (0.45) is narrower, so
        // matchWidthOrHeight becomes 0. Start skips a missing or non-root canvas, but Update
        // adapts every frame.
        float deviceAspect = (float)Screen.width / Screen.height;
        float designAspect = scaler.referenceResolution.x / scaler.referenceResolution.y;
        if (deviceAspect > designAspect)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }
}
