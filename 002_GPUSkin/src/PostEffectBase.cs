/*
 * Base for camera post effects. The _Material getter builds a material from shader on first use
 * and caches it in _material. It returns null while the shader is missing or unsupported.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    public Shader shader;
    public Material _material;

    public Material _Material
    {
        get
        {
            if (_material == null)
            {
                _material = GenerateMaterial(shader);
            }

            return _material;
        }
    }

    protected Material GenerateMaterial(Shader shader)
    {
        if (shader == null)
            return null;

        if (!shader.isSupported)
            return null;

        Material m = new Material(shader);
        // DontSave keeps this runtime material out of saved scenes, including in edit mode.
        m.hideFlags = HideFlags.DontSave;
        if (m)
            return m;

        return null;
    }
}
