/*
 * Holds the inspector settings for fog and volumetric light and owns the LightManager that feeds
 * light data to materials. Start runs the manager's light scan. UpdateShader pushes the
 * directional-light scatter intensity into a given material.
 */
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine;
using System;

/// <summary>
/// 外部的帮助类
/// </summary>
public class YYVolumLightObject : MonoBehaviour {
    /// <summary>
    /// 体积光计算需要的参数
    /// </summary>
    public YYFogProfile fogProfile;

    public VLLevel vLLevel;
    public Material materialFog;
    public Material materialBlur;

    // 管理lights
    public LightManager lightManager = new LightManager();

    public Color FogColor = Color.white;
    [Range(0f, 1000f)]
    public float FogStartDepth;
    [Range(0f, 100000f)]
    public float FogEndDepth;

    [Header("Lights")]
    /// <summary>
    /// How intense is the scatter of directional light in the fog.
    /// </summary>
    [Tooltip("How intense is the scatter of directional light in the fog.")]
    [Range(0f, 100f)]
    public float FogDirectionalLightScatterIntensity = 2f;

    private void Start() {
        // Start runs after every object's Awake in the scene, so lights already present at load
        // are found by the scan.
        lightManager.OnStart();
    }

    /// <summary>
    /// 这个关联到dll里shader的变量，为了传值使用
    /// </summary>
    /// <param name="m"></param>
    public void UpdateShader(Material m) {

        // Only the scatter intensity is written here; the fog colour and depth fields are not sent
        // by this method.
        m.SetFloat(YYShaderIDs._WeatherMakerFogDirectionalLightScatterIntensity, FogDirectionalLightScatterIntensity);
    }

}
