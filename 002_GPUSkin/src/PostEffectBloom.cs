/*
 * Turns the Bloom component of a camera's post-processing profile on or off on request.
 */
using UnityEngine;
using SrpEngine;

public class PostEffectBloom : IPostEffect
{
    private SrpEngine.Bloom Bloom
    {
        get
        {
            // The component is looked up on every access, so no reference is held between calls.
            // Without a camera this yields null.
            if (null != camera)
            {
                return PostProcessing.GetProfileComponent<SrpEngine.Bloom>(camera);
            }

            return null;
        }
    }

    public PostEffectBloom(Camera camera) : base(camera)
    {

    }

    public void Actice(bool active)
    {
        var bloom = Bloom;
        // A missing camera or Bloom component makes the toggle a silent no-op.
        if (null == bloom)
        {
            return;
        }

        bloom.active = active;
    }

    public override void UpdatePostEffect()
    {

    }

    public override void StopPostEffect()
    {
        
    }
}
