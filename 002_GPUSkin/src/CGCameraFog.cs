/*
 * While enabled, this replaces the global fog mode, color, start and end with the serialized
 * values. OnEnable saves the previous values and OnDisable restores them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CGCameraFog : MonoBehaviour
{
    [SerializeField]
    private FogMode mode = FogMode.Linear;

    [SerializeField]
    private Color color;
    [SerializeField]
    private float start;
    [SerializeField]
    private float end;

    /// <summary>
    /// Each instance saves whatever fog is current when it is enabled, so with two instances the
    /// fog left at the end depends on the order in which they are disabled.
    /// </summary>
    private Color oldColor;
    private FogMode oldFogMode;
    private float oldStart;
    private float oldEnd;

    void OnEnable()
    {
        oldColor = RenderSettings.fogColor;
        oldFogMode = RenderSettings.fogMode;
        oldStart = RenderSettings.fogStartDistance;
        oldEnd = RenderSettings.fogEndDistance;

        RenderSettings.fogColor = color;
        RenderSettings.fogMode = mode;
        RenderSettings.fogStartDistance = start;
        RenderSettings.fogEndDistance = end;
    }

    void OnDisable()
    {
        RenderSettings.fogColor = oldColor;
        RenderSettings.fogMode = oldFogMode;
        RenderSettings.fogStartDistance = oldStart;
        RenderSettings.fogEndDistance = oldEnd;
    }
}
