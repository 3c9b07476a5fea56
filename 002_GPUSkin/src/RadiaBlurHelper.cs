/*
 * Holds a blur factor and a blur center as serialized fields and also runs in edit mode. Start
 * only looks up the Camera, and neither Start nor Update changes any state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RadiaBlurHelper : MonoBehaviour
{
    public float blurFactor = 0;

    public Vector2 blurCenter;

    void Start()
    {
        var camera = GetComponent<Camera>();
        if (null == camera)
        {
            
        }
    }

    void Update()
    {
        
    }
}
