/*
 * The lighter follow camera (Bind adds it to the camera's GameObject): each LateUpdate it looks at the
 * Target's position plus TargetOffset from the current distance at the angle (x: pitch, y: yaw,
 * degrees). Swipe turns the angle at once (when AllowRotation and the axis are allowed); the distance
 * eases toward Distance at ZoomSmoothing per second (0: at once), and Pinch zooms within
 * [MinDistance, MaxDistance].
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{
    const float MinDistance = 1f, MaxPitch = 89f;

    public Transform Target;
    public Vector3 TargetOffset;
    public bool AllowRotation = true, AllowXRotation = true, AllowYRotation = true;
    public Vector2 OriginAngle = new Vector2(45f, 0f);
    public float Distance = 10f, MaxDistance = 30f, ZoomSmoothing = 5f;

    Vector2 angle;
    float currentDistance;
    Camera cam;

    Camera Cam => cam != null ? cam : cam = GetComponent<Camera>();
    public float FieldOfView { get => Cam.fieldOfView; set => Cam.fieldOfView = value; }

    public static CameraFollow2 Bind(GameObject go) => go.GetOrAddComponent<CameraFollow2>();

    void Awake()
    {
        angle = OriginAngle;
        currentDistance = Distance;
    }

    public Tweener DOFieldOfView(float endValue, float duration) => DOTween.To(() => FieldOfView, v => FieldOfView = v, endValue, duration);

    public void Swipe(float x, float y)
    {
        if (!AllowRotation) return;
        if (AllowYRotation) angle.y += x;
        if (AllowXRotation) angle.x = Mathf.Clamp(angle.x + y, -MaxPitch, MaxPitch);
    }

    public void Pinch(float delta) => Distance = Mathf.Clamp(Distance - delta, MinDistance, MaxDistance);

    // The angle back to OriginAngle, the yaw taken from behind the Target.
    public void SyncRotation() => angle = new Vector2(OriginAngle.x, (Target != null ? Target.eulerAngles.y : 0f) + OriginAngle.y);

    public void SyncImmediate()
    {
        currentDistance = Distance;
        Apply();
    }

    // Puts the camera on its Target at once, the angle back to OriginAngle.
    public void MoveToTarget()
    {
        SyncRotation();
        SyncImmediate();
    }

    void LateUpdate()
    {
        currentDistance = Mathf.Lerp(currentDistance, Distance, ZoomSmoothing > 0f ? Mathf.Clamp01(ZoomSmoothing * Time.deltaTime) : 1f);
        Apply();
    }

    void Apply()
    {
        if (Target == null) return;
        var rotation = Quaternion.Euler(angle.x, angle.y, 0f);
        transform.rotation = rotation;
        transform.position = Target.position + TargetOffset - rotation * Vector3.forward * currentDistance;
    }
}
