/*
 * Keeps an attached transform on this object: each LateUpdate the attached one takes this object's
 * position, rotation and/or scale as the SetTransform flags say (1 position, 2 rotation, 4 scale;
 * position and rotation at first). CleanAttached lets it go.
 */
using UnityEngine;

public class AttachObject : MonoBehaviour
{
    public const int Position = 1, Rotation = 2, Scale = 4;

    Transform attached;
    int flags = Position | Rotation;

    public void SetAttached(Transform value)
    {
        attached = value;
        LateUpdate();
    }

    public void CleanAttached() => attached = null;
    public void SetTransform(int value) => flags = value;

    void LateUpdate()
    {
        if (attached == null) return;
        if ((flags & Position) != 0) attached.position = transform.position;
        if ((flags & Rotation) != 0) attached.rotation = transform.rotation;
        if ((flags & Scale) != 0) attached.localScale = transform.lossyScale;
    }
}
