/*
 * A projector that casts a target's shadow along the light direction (see ShadowProjector).
 */
using UnityEngine;

public interface IShadowProjector
{
    void SetTarget(Transform target);
    void SetIsReplaceShadow(bool isReplaceShadow);
    void SetLightForward(Vector3 overrideLightForward);
    void UpdateForward();
}
