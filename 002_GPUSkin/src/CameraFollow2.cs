/*
 * The lighter follow camera (Bind adds it to the camera's GameObject): each LateUpdate it looks at the
 * Target's position plus TargetOffset from the current distance at the angle (x: pitch, y: yaw,
 * degrees). Swipe turns the angle at once (when AllowRotation and the axis are allowed); the distance
 * eases toward Distance at ZoomSmoothing per second (0: at once), and Pinch zooms within
 * [MinDistance, MaxDistance]. The steps are CameraFollow's.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow2 : MonoBehaviour
{
    public Transform Target;
    public Vector3 TargetOffset;
    public bool AllowRotation = true;
    public bool AllowXRotation = true;
    public bool AllowYRotation = true;
    public Vector2 OriginAngle = new Vector2(45f, 0f);
    public float Distance = 10f;
    public float MaxDistance = 30f;
    public float ZoomSmoothing = 5f;

    private Vector2 angle;
    private float currentDistance;

    public float FieldOfView
    {
        get { return GetComponent<Camera>().fieldOfView; }
        set { GetComponent<Camera>().fieldOfView = value; }
    }

    public static CameraFollow2 Bind(GameObject go)
    {
        return go.GetOrAddComponent<CameraFollow2>();
    }

    private void Awake()
    {
        angle = OriginAngle;
        currentDistance = Distance;
    }

    public Tweener DOFieldOfView(float endValue, float duration)
    {
        return CameraFollow.DOFieldOfView(GetComponent<Camera>(), endValue, duration);
    }

    public void Swipe(float x, float y)
    {
        if (!AllowRotation) return;
        angle = CameraFollow.Swiped(angle, x, y, AllowXRotation, AllowYRotation);
    }

    public void Pinch(float delta)
    {
        Distance = CameraFollow.Pinched(Distance, delta, MaxDistance);
    }

    // The angle back to OriginAngle, the yaw taken from behind the Target.
    public void SyncRotation()
    {
        angle = CameraFollow.Behind(Target, OriginAngle);
    }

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

    private void LateUpdate()
    {
        currentDistance = Mathf.Lerp(currentDistance, Distance, CameraFollow.Step(ZoomSmoothing));
        Apply();
    }

    private void Apply()
    {
        if (Target == null) return;
        CameraFollow.Place(transform, Target.position + TargetOffset, angle, currentDistance);
    }
}
