/*
 * Third-person camera, on the camera's GameObject (Bind adds it). Each LateUpdate it looks at the focus
 * (the Target's position plus TargetOffset, or the focal point from CreateFocalPoint) from the current
 * distance and angle (x: pitch, y: yaw, degrees), which ease toward Distance and the asked angle at
 * ZoomSmoothing per second (0: at once). Swipe turns the asked angle when AllowRotation and the axis
 * are allowed, Pinch zooms within [MinDistance, MaxDistance] and tells the distance-change callback,
 * AutoRotation keeps the yaw at the Target's facing plus OriginAngle.y.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    const float MinDistance = 1f, MaxPitch = 89f;

    public Transform Target;
    public Vector3 TargetOffset;
    public bool AllowRotation = true, AllowXRotation = true, AllowYRotation = true, AutoRotation;
    public Vector2 OriginAngle = new Vector2(45f, 0f);
    public float MaxDistance = 30f, ZoomSmoothing = 5f, Distance = 10f;

    Vector2 angle, currentAngle;
    float currentDistance;
    Action distanceChanged;
    GameObject focalPoint;
    bool ownFocalPoint;
    Camera cam;

    Camera Cam => cam != null ? cam : cam = GetComponent<Camera>();
    public float FieldOfView { get => Cam.fieldOfView; set => Cam.fieldOfView = value; }

    public static CameraFollow Bind(GameObject go) => go.GetOrAddComponent<CameraFollow>();

    // Culling and LOD measure from (x, y, z) instead of the camera while isOverride holds.
    public static void SetCameraCullingPosition(float x, float y, float z, bool isOverride) =>
        SrpEngine.Cameras.SetCameraCullingPosition(new Vector3(x, y, z), isOverride);

    void Awake()
    {
        angle = currentAngle = OriginAngle;
        currentDistance = Distance;
    }

    void OnDestroy() => ClearFocalPoint();

    public void SetDistanceChangeCallback(Action callback) => distanceChanged = callback;
    public void SetZoomSmoothing(float value) => ZoomSmoothing = value;
    public float GetZoomSmoothing() => ZoomSmoothing;

    public Tweener DOFieldOfView(float endValue, float duration) => DOTween.To(() => FieldOfView, v => FieldOfView = v, endValue, duration);

    public void Swipe(float x, float y)
    {
        if (!AllowRotation) return;
        if (AllowYRotation) angle.y += x;
        if (AllowXRotation) angle.x = Mathf.Clamp(angle.x + y, -MaxPitch, MaxPitch);
    }

    public void Pinch(float delta)
    {
        float old = Distance;
        Distance = Mathf.Clamp(Distance - delta, MinDistance, MaxDistance);
        if (Distance != old) distanceChanged?.Invoke();
    }

    public void ChangeAngle(Vector2 value) => angle = new Vector2(Mathf.Clamp(value.x, -MaxPitch, MaxPitch), value.y);

    // Turns the asked angle back to OriginAngle, the yaw taken from behind the Target.
    public void SyncRotation() => angle = new Vector2(OriginAngle.x, (Target != null ? Target.eulerAngles.y : 0f) + OriginAngle.y);

    public void SyncImmediate()
    {
        currentAngle = angle;
        currentDistance = Distance;
        Apply();
    }

    // Leaves any focal point and puts the camera on its Target at once.
    public void MoveToTarget()
    {
        ClearFocalPoint();
        SyncImmediate();
    }

    // The camera looks at go (a new GameObject at the current focus when null) until ClearFocalPoint.
    public void CreateFocalPoint(GameObject go)
    {
        var at = Focus();
        ClearFocalPoint();
        ownFocalPoint = go == null;
        focalPoint = go != null ? go : new GameObject("FocalPoint");
        if (ownFocalPoint) focalPoint.transform.position = at;
    }

    public void ClearFocalPoint()
    {
        if (ownFocalPoint && focalPoint != null) Destroy(focalPoint);
        focalPoint = null;
        ownFocalPoint = false;
    }

    Vector3 Focus() => focalPoint != null ? focalPoint.transform.position : Target != null ? Target.position + TargetOffset : transform.position;

    void LateUpdate()
    {
        if (AutoRotation && Target != null) angle.y = Target.eulerAngles.y + OriginAngle.y;
        float t = ZoomSmoothing > 0f ? Mathf.Clamp01(ZoomSmoothing * Time.deltaTime) : 1f;
        currentDistance = Mathf.Lerp(currentDistance, Distance, t);
        currentAngle = new Vector2(Mathf.Lerp(currentAngle.x, angle.x, t), currentAngle.y + DeltaAngle(currentAngle.y, angle.y) * t);
        Apply();
    }

    static float DeltaAngle(float from, float to) => ((to - from) % 360f + 540f) % 360f - 180f;

    void Apply()
    {
        if (Target == null && focalPoint == null) return;
        var rotation = Quaternion.Euler(currentAngle.x, currentAngle.y, 0f);
        transform.rotation = rotation;
        transform.position = Focus() - rotation * Vector3.forward * currentDistance;
    }
}
