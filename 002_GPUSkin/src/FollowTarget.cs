/*
 * Keeps this object on a target's position each LateUpdate. When the target goes (destroyed), the
 * callback given with it runs once and the following stops.
 */
using System;
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    Transform target;
    Action onTargetLost;
    bool following;

    public void Follow(Transform target, Action onTargetLost)
    {
        this.target = target;
        this.onTargetLost = onTargetLost;
        following = target != null;
        if (following) transform.position = target.position;
    }

    void LateUpdate()
    {
        if (!following) return;
        if (target != null) { transform.position = target.position; return; }
        following = false;
        var callback = onTargetLost;
        onTargetLost = null;
        callback?.Invoke();
    }
}
