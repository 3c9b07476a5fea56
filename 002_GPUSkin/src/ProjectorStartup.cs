/*
 * Animates a Projector's _Texture by cycling through frames on a timer, and registers a
 * ProjectorEx wrapping the same Projector for the main camera after camera while enabled.
 */
using SrpEngine;

using UnityEngine;

public class ProjectorStartup : MonoBehaviour
{
    void OnEnable()
    {
        projector = GetComponent<Projector>();
        if (projectorEx == null)
        {
            projectorEx = new ProjectorEx(projector);
        }

        Features.Instance.AddFeature(projectorEx, Cameras.mainCamera, PassEvent.AfterCamera, false);
        NextFrame();
        // The first frame is set at once, then one every 1/fps seconds: fps 10 steps every 0.1 s,
        // and four frames repeat 0, 1, 2, 3, 0.
        InvokeRepeating("NextFrame", 1/fps, 1/fps);
    }

    void NextFrame()
    {
        projector.material.SetTexture("_Texture", frames[frameIndex]);
        frameIndex = (frameIndex + 1) % frames.Length;
    }

    void OnDisable()
    {
        Features.Instance.RemoveFeature(projectorEx);
        CancelInvoke("NextFrame");
    }

    private ProjectorEx projectorEx;
    private int frameIndex = 0;
    private Projector projector;

    public float fps;
    public Texture2D[] frames;

    public float waterLevel;
}
