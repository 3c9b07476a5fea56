/*
 * Keeps fog settings as an asset and writes them, together with the caller's fog color and depth
 * range, into a fog material through the property ids in YYShaderIDs.
 */
using UnityEngine;

/// <summary>
/// 雾效配置: 体积光的雾参数, 每帧由 UpdateMaterialProperties 写入雾材质
/// </summary>
public class YYFogProfile : ScriptableObject
{
    /// <summary>
    /// Range only bounds the inspector slider; a value set from code or Lua is written to the
    /// material unclamped.
    /// </summary>
    [Range(0f, 1f)]
    public float FogDensity = 0.05f;
    [Range(0f, 1f)]
    public float MaxFogFactor = 1f;
    /// <summary>
    /// This field, DensityScatter and the sun-shaft values have no slider bounds at all and reach
    /// the material exactly as set.
    /// </summary>
    public float FogFactorMultiplier = 1f;
    [Range(0f, 1f)]
    public float LightAbsorption = 0.01f;
    [Range(0f, 1f)]
    public float CloudShadowStrength;
    public float DensityScatter;
    public Vector4 SunShaftsParam1;
    public Vector4 SunShaftsParam2;
    public Color SunShaftsTintColor = Color.white;

    /// <summary>
    /// The end depth is clamped to the camera's far plane; the linear factor is 1 / (end - start).
    /// Every value is written whatever isVolumetric says.
    /// </summary>
    public void UpdateMaterialProperties(Material material, Camera camera, bool isVolumetric, Color fogColor, float startDepth, float endDepth)
    {
        // With no camera, endDepth is written as given, without the far-plane limit.
        if (camera != null)
        {
            endDepth = Mathf.Min(endDepth, camera.farClipPlane);
        }
        material.SetColor(YYShaderIDs._WeatherMakerFogColor, fogColor);
        material.SetFloat(YYShaderIDs._WeatherMakerFogStartDepth, startDepth);
        material.SetFloat(YYShaderIDs._WeatherMakerFogEndDepth, endDepth);
        // The 0.0001 floor keeps the division finite: start 10 and end 110 give 0.01, but an end
        // at or before the start, such as start 50 and end 40, gives 10000.
        material.SetFloat(YYShaderIDs._WeatherMakerFogLinearFogFactor, 1f / Mathf.Max(0.0001f, endDepth - startDepth));
        material.SetFloat(YYShaderIDs._WeatherMakerFogDensity, FogDensity);
        material.SetFloat(YYShaderIDs._WeatherMakerFogFactorMax, MaxFogFactor);
        material.SetFloat(YYShaderIDs._WeatherMakerFogFactorMultiplier, FogFactorMultiplier);
        material.SetFloat(YYShaderIDs._WeatherMakerFogLightAbsorption, LightAbsorption);
        material.SetFloat(YYShaderIDs._WeatherMakerFogCloudShadowStrength, CloudShadowStrength);
        material.SetFloat(YYShaderIDs._WeatherMakerFogDensityScatter, DensityScatter);
        material.SetVector(YYShaderIDs._WeatherMakerFogSunShaftsParam1, SunShaftsParam1);
        material.SetVector(YYShaderIDs._WeatherMakerFogSunShaftsParam2, SunShaftsParam2);
        material.SetColor(YYShaderIDs._WeatherMakerFogSunShaftsTintColor, SunShaftsTintColor);
    }
}
