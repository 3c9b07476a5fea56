/*
 * Caches shader property IDs by turning each name once into the integer Unity uses for lookups, so
 * material and global setters can pass integers instead of strings. The static initialiser fills
 * all fields through the ID helper the first time the class is touched. Each string must match the
 * shader's property name exactly. A misspelt name still produces a valid ID, but values written to
 * it reach no property the shader reads.
 */
using UnityEngine;

public static class YYShaderIDs{
    /// <summary>
    /// Shader.PropertyToID returns the same integer for the same name for the whole session, so one
    /// ID works across every material.
    /// </summary>
    private static int ID(string s) { return Shader.PropertyToID(s); }
    // shader变量
    public static readonly int _SrcBlendMode = ID("_SrcBlendMode");
    public static readonly int _DstBlendMode = ID("_DstBlendMode");


    // 传入的材质变量  以m开头
    public static readonly int _MainTex3 = ID("_MainTex3");
    public static readonly int _MainTex4 = ID("_MainTex4");

    public static readonly int _WeatherMakerTemporaryDepthTexture = ID("_WeatherMakerTemporaryDepthTexture");
    public static readonly int _WeatherMakerFogColor = ID("_WeatherMakerFogColor");
    public static readonly int _WeatherMakerFogStartDepth = ID("_WeatherMakerFogStartDepth");
    public static readonly int _WeatherMakerFogEndDepth = ID("_WeatherMakerFogEndDepth");
    public static readonly int _WeatherMakerFogLinearFogFactor = ID("_WeatherMakerFogLinearFogFactor");
    public static readonly int _WeatherMakerFogFactorMax = ID("_WeatherMakerFogFactorMax");
    public static readonly int _WeatherMakerFogFactorMultiplier = ID("_WeatherMakerFogFactorMultiplier");
    public static readonly int _WeatherMakerFogLightAbsorption = ID("_WeatherMakerFogLightAbsorption");
    public static readonly int _WeatherMakerFogDensity = ID("_WeatherMakerFogDensity");
    public static readonly int _WeatherMakerFogCloudShadowStrength = ID("_WeatherMakerFogCloudShadowStrength");
    public static readonly int _WeatherMakerFogDensityScatter = ID("_WeatherMakerFogDensityScatter");
    public static readonly int _WeatherMakerFogSunShaftsParam1 = ID("_WeatherMakerFogSunShaftsParam1");
    public static readonly int _WeatherMakerFogSunShaftsParam2 = ID("_WeatherMakerFogSunShaftsParam2");
    public static readonly int _WeatherMakerFogSunShaftsTintColor = ID("_WeatherMakerFogSunShaftsTintColor");
    /// <summary>
    /// These five IDs receive LightManager's sixteen-slot Vector4 arrays on every upload.
    /// </summary>
    public static readonly int _WeatherMakerDirLightColor = ID("_WeatherMakerDirLightColor");
    public static readonly int _WeatherMakerDirLightViewportPosition = ID("_WeatherMakerDirLightViewportPosition");
    public static readonly int _WeatherMakerDirLightVar1 = ID("_WeatherMakerDirLightVar1");
    public static readonly int _WeatherMakerDirLightPosition = ID("_WeatherMakerDirLightPosition");
    public static readonly int _WeatherMakerDirLightPower = ID("_WeatherMakerDirLightPower");
    public static readonly int _WeatherMakerCloudGlobalShadow = ID("_WeatherMakerCloudGlobalShadow");
    public static readonly int _WeatherMakerCloudGlobalShadow2 = ID("_WeatherMakerCloudGlobalShadow2");
    public static readonly int _WeatherMakerFogDirectionalLightScatterIntensity = ID("_WeatherMakerFogDirectionalLightScatterIntensity");
    /// <summary>
    /// Set through Shader.SetGlobalVector rather than per material, so every shader that declares
    /// it sees the same value.
    /// </summary>
    public static readonly int _WeatherMakerTime = ID("_WeatherMakerTime");
}
