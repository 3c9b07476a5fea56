/*
 * The day-night cycle of the sky sphere on this object. TimeOfDay is in seconds since midnight.
 * UpdateFromProfile turns the sphere so its forward follows the sun: level at 6:00, straight down
 * at noon. SetSkySphereScalesAndPositions centres it on the camera plus an offset and scales it
 * to just inside the far plane.
 */
using UnityEngine;

public class YYDayNightCycleProfile : MonoBehaviour
{
    public const float SecondsPerDay = 24 * 60 * 60;
    /// <summary>
    /// 绕Y轴旋转，匹配日落方向
    /// </summary>
    public float RotateYDegrees;

    public float TimeOfDay { get; set; } = SecondsPerDay * 0.5f;

    public void UpdateFromProfile(bool updateSun)
    {
        if (updateSun)
        {
            transform.rotation = Quaternion.Euler(TimeOfDay / SecondsPerDay * 360f - 90f, RotateYDegrees, 0f);
        }
    }

    public void SetSkySphereScalesAndPositions(Camera camera, Vector3 offset)
    {
        transform.position = camera.transform.position + offset;
        transform.localScale = Vector3.one * (camera.farClipPlane * 0.95f);
    }
}
