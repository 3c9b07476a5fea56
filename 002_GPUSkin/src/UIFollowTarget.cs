/*
 * Keeps a UI element over a 3D target: each frame the target's world position is projected by
 * Camera and placed in the element's parent rect of Canvas. CalculateScreenPosition does that
 * projection for any point; a point behind the camera is given z < 0.
 */
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform Target;
    public Canvas Canvas;
    public Camera Camera;

    public static Vector3 CalculateScreenPosition(Vector3 worldPosition, Camera camera, Canvas canvas, RectTransform rect)
    {
        var screen = camera.WorldToScreenPoint(worldPosition);
        var uiCamera = canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screen, uiCamera, out local);
        return new Vector3(local.x, local.y, screen.z);
    }

    private void LateUpdate()
    {
        if (Target == null || Camera == null) return;
        var parent = transform.parent as RectTransform;
        if (parent == null) return;
        var pos = CalculateScreenPosition(Target.position, Camera, Canvas, parent);
        transform.localPosition = new Vector3(pos.x, pos.y, 0f);
    }
}
