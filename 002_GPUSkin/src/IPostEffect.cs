/*
 * Base for camera-bound post effects: each keeps the camera it was built with and must provide a
 * per-frame update and a stop.
 */
using UnityEngine;

public abstract class IPostEffect
{
    protected Camera camera;

    public IPostEffect(Camera camera)
    {
        this.camera = camera;
    }

    public abstract void UpdatePostEffect();

    public abstract void StopPostEffect();
}
