/*
 * Full-screen fog post effect on a camera. OnRenderImage blits the source through the base class's
 * material. SetHightFog swaps in a new material of the same shader that carries the given fog, 3D
 * texture and noise values.
 */
using UnityEngine;
using UnityEngine.Rendering;
public class HightFogEffect : PostEffectBase
{
    private Camera m_Camera;
    void Awake()
    {
        m_Camera = GetComponent<Camera>();
    }

    void OnEnable()
    {
        // Switches depth on only when the camera renders none, so any mode already set stays in
        // place.
        if (m_Camera.depthTextureMode == DepthTextureMode.None)
            m_Camera.depthTextureMode = DepthTextureMode.Depth;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // When there is no material (the shader is missing or unsupported), nothing is blitted.
        if (_Material)
        {
            Graphics.Blit(source, destination, _Material);
        }
    }

    public void SetHightFog(float fogDensity,Color fogColor,float fogStart,float fogEnd,float texScale,Vector3 flowDir,float noiseIntensity, float noiseRate)
    {
        Shader useShader = (_Material != null) ? _Material.shader : null;

        if (useShader == null)
            return;

        if (!useShader.isSupported)
            return;

        shader = useShader;

        Material m = GenerateMaterial(shader);
        // Copying first carries over any properties not set below from the current material before
        // it is destroyed.
        m.CopyPropertiesFromMaterial(_Material);
        m.SetFloat("_FogDensity", fogDensity);
        m.SetColor("_FogColor", fogColor);
        m.SetFloat("_FogStart", fogStart);
        m.SetFloat("_FogEnd", fogEnd);
        m.SetFloat("_3DTexScale", texScale);
        m.SetVector("_3DTexFlowDir", flowDir);
        
        m.SetFloat("_NoiseIntensity", noiseIntensity);
        m.SetFloat("_NoiseRate", noiseRate);

        // The old material is destroyed only after its values were copied, so one live material
        // remains per effect.
        if (_material != null)
            Destroy(_material);
        _material = m;
    }
}
