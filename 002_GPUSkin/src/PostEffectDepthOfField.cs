/*
 * Toggles the DepthOfField component of a camera's profile and sets its gaussian start, end and
 * max radius in one call.
 */
using UnityEngine;
using SrpEngine;


public class PostEffectDepthOfField : IPostEffect
{
    private DepthOfField DepthOfField
    {
        get
        {
            if (null != this.camera)
            {
                return PostProcessing.GetProfileComponent<DepthOfField>(this.camera);
            }

            return null;
        }
    }

    public PostEffectDepthOfField(Camera camera) : base(camera)
    {
    }

    public void Actice(bool active, float start, float end, float radius)
    {
        var depth = DepthOfField;
        // Without a camera or component nothing changes, including the three parameters.
        if (null == depth)
        {
            return;
        }

        depth.active = active;
        // The three values are overridden even when active is false, so switching the effect off
        // still overwrites the stored distances and radius.
        depth.gaussianStart.Override(start);
        depth.gaussianEnd.Override(end);
        depth.gaussianMaxRadius.Override(radius);
    }

    public override void UpdatePostEffect()
    {
    }

    public override void StopPostEffect()
    {
    }
}
