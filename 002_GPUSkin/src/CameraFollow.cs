/*
 * Third-person camera, on the camera's GameObject (Bind adds it). Each LateUpdate it looks at the focus
 * (the Target's position plus TargetOffset, or the focal point from CreateFocalPoint) from the current
 * distance and angle (x: pitch, y: yaw, degrees), which ease toward Distance and the asked angle at
 * ZoomSmoothing per second (0: at once). Swipe turns the asked angle when AllowRotation and the axis
 * are allowed, Pinch zooms within [MinDistance, MaxDistance] and tells the distance-change callback,
 * AutoRotation keeps the yaw at the Target's facing plus OriginAngle.y. CameraFollow2 shares the
 * internal static steps.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private const float MinDistance = 1f;
    private const float MaxPitch = 89f;

    public Transform Target;
    public Vector3 TargetOffset;
    public bool AllowRotation = true;
    public bool AllowXRotation = true;
    public bool AllowYRotation = true;
    public bool AutoRotation;
    public Vector2 OriginAngle = new Vector2(45f, 0f);
    public float MaxDistance = 30f;
    public float ZoomSmoothing = 5f;
    public float Distance = 10f;

    private Vector2 angle;
    private Vector2 currentAngle;
    private float currentDistance;
    private Action distanceChanged;
    private GameObject focalPoint;
    private bool ownFocalPoint;

    public float FieldOfView
    {
        get { return GetComponent<Camera>().fieldOfView; }
        set { GetComponent<Camera>().fieldOfView = value; }
    }

    public static CameraFollow Bind(GameObject go)
    {
        return go.GetOrAddComponent<CameraFollow>();
    }

    // Culling and LOD measure from (x, y, z) instead of the camera while isOverride holds.
    public static void SetCameraCullingPosition(float x, float y, float z, bool isOverride)
    {
        SrpEngine.Cameras.SetCameraCullingPosition(new Vector3(x, y, z), isOverride);
    }

    // A tween of the camera's field of view.
    internal static Tweener DOFieldOfView(Camera camera, float endValue, float duration)
    {
        return DOTween.To(() => camera.fieldOfView, v => camera.fieldOfView = v, endValue, duration);
    }

    // The angle after a swipe of (x, y) on the allowed axes, the pitch within MaxPitch.
    internal static Vector2 Swiped(Vector2 angle, float x, float y, bool allowXRotation, bool allowYRotation)
    {
        if (allowYRotation) angle.y += x;
        if (allowXRotation) angle.x = Mathf.Clamp(angle.x + y, -MaxPitch, MaxPitch);
        return angle;
    }

    internal static float Pinched(float distance, float delta, float maxDistance)
    {
        return Mathf.Clamp(distance - delta, MinDistance, maxDistance);
    }

    // originAngle with the yaw taken from behind the target.
    internal static Vector2 Behind(Transform target, Vector2 originAngle)
    {
        return new Vector2(originAngle.x, (target != null ? target.eulerAngles.y : 0f) + originAngle.y);
    }

    // How far this frame eases toward the asked values.
    internal static float Step(float zoomSmoothing)
    {
        return zoomSmoothing > 0f ? Mathf.Clamp01(zoomSmoothing * Time.deltaTime) : 1f;
    }

    // Turns the camera to angle and puts it distance back from focus.
    internal static void Place(Transform camera, Vector3 focus, Vector2 angle, float distance)
    {
        var rotation = Quaternion.Euler(angle.x, angle.y, 0f);
        camera.rotation = rotation;
        camera.position = focus - rotation * Vector3.forward * distance;
    }

    private void Awake()
    {
        angle = currentAngle = OriginAngle;
        currentDistance = Distance;
    }

    private void OnDestroy()
    {
        ClearFocalPoint();
    }

    public void SetDistanceChangeCallback(Action callback)
    {
        distanceChanged = callback;
    }

    public void SetZoomSmoothing(float value)
    {
        ZoomSmoothing = value;
    }

    public float GetZoomSmoothing()
    {
        return ZoomSmoothing;
    }

    public Tweener DOFieldOfView(float endValue, float duration)
    {
        return DOFieldOfView(GetComponent<Camera>(), endValue, duration);
    }

    public void Swipe(float x, float y)
    {
        if (!AllowRotation) return;
        angle = Swiped(angle, x, y, AllowXRotation, AllowYRotation);
    }

    public void Pinch(float delta)
    {
        float old = Distance;
        Distance = Pinched(Distance, delta, MaxDistance);
        if (Distance != old) distanceChanged?.Invoke();
    }

    public void ChangeAngle(Vector2 value)
    {
        angle = new Vector2(Mathf.Clamp(value.x, -MaxPitch, MaxPitch), value.y);
    }

    // Turns the asked angle back to OriginAngle, the yaw taken from behind the Target.
    public void SyncRotation()
    {
        angle = Behind(Target, OriginAngle);
    }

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

    private Vector3 Focus()
    {
        if (focalPoint != null) return focalPoint.transform.position;
        return Target != null ? Target.position + TargetOffset : transform.position;
    }

    private void LateUpdate()
    {
        if (AutoRotation && Target != null) angle.y = Target.eulerAngles.y + OriginAngle.y;
        float t = Step(ZoomSmoothing);
        currentDistance = Mathf.Lerp(currentDistance, Distance, t);
        currentAngle = new Vector2(Mathf.Lerp(currentAngle.x, angle.x, t), currentAngle.y + DeltaAngle(currentAngle.y, angle.y) * t);
        Apply();
    }

    private static float DeltaAngle(float from, float to)
    {
        return ((to - from) % 360f + 540f) % 360f - 180f;
    }

    private void Apply()
    {
        if (Target == null && focalPoint == null) return;
        Place(transform, Focus(), currentAngle, currentDistance);
    }
}
