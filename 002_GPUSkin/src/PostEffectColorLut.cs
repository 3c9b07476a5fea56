/*
 * A camera-bound post effect whose toggle, per-frame, stop and ApplySetting calls have no body, so
 * calls reaching it change no rendering state.
 */
using UnityEngine;

public class PostEffectColorLut : IPostEffect
{
    public PostEffectColorLut(Camera camera) : base(camera)
    {
        
    }

    public void Actice(bool active)
    {
    }

    public override void UpdatePostEffect()
    {
        
    }

    public override void StopPostEffect()
    {
       
    }

    public void ApplySetting()
    {
        
    }
}
