/*
 * Collects the scene's enabled directional lights once into a cached list. Each
 * UpdateShaderVariables call packs their colour, direction, viewport position, power and shaft or
 * horizon values into five parallel Vector4 arrays and uploads them to the given material. Lights
 * are packed from slot zero in list order, so slot k describes the k-th light that
 * ProcessLightProperties accepted. Two cloud-shadow floats are set only once, on the first call,
 * and a global time vector is refreshed on every call. OnStart must run first; otherwise the list
 * is empty and only zeroed or stale slots are uploaded.
 */
using System.Collections.Generic;
using UnityEngine;
using SrpEngine;

/// <summary>
/// 处理各种情况下的灯光设置,管理类
/// </summary>
public class LightManager {
    /// <summary>
    /// 灯光的定义
    /// </summary>
    public class LightState {
        /// <summary>
        /// 既包含unity的光，又有附带其他属性的光,Light有包含限制
        /// </summary>
        public Light Light { get; internal set; }

        /// <summary>
        /// Always returns 0, so every accepted light gets lightVar1.x = 0.
        /// </summary>
        internal float Update (Camera camera) {
            return 0;
        }
    }

    #region CachedLights
    /// <summary>
    /// This list is rebuilt only by UpdateAllLights. SetLightsByTypeToShader removes entries whose
    /// Light has been destroyed.
    /// </summary>
    private readonly List<LightState> lights = new List<LightState> ();
    #endregion
    #region Light
    /// <summary>
    /// Every upload sends all sixteen slots of each array, so the size of the shader-side array
    /// never changes between frames.
    /// </summary>
    public const int MaximumLightCount = 16;
    /// <summary>
    /// The five arrays share one slot index per light. Slots past the current count keep values
    /// from earlier passes. Only slot 0 of the colour and Var1 arrays is zeroed at the start of
    /// each pass.
    /// </summary>
    private readonly Vector4[] lightViewportPositionsDir = new Vector4[MaximumLightCount];
    private readonly Vector4[] lightColorsDir = new Vector4[MaximumLightCount];
    private readonly Vector4[] lightVar1Dir = new Vector4[MaximumLightCount];
    private readonly Vector4[] lightPositionsDir = new Vector4[MaximumLightCount];
    private readonly Vector4[] lightPowerDir = new Vector4[MaximumLightCount];
    #endregion

    #region Weather Maker Functions
    public void OnStart () {
        UpdateAllLights ();
    }

    /// <summary>
    /// Rebuilds the list from scratch from every active Light, keeping directional ones whose
    /// component is enabled. Lights created afterwards are missed until this runs again.
    /// </summary>
    private void UpdateAllLights () {
        Light[] allLights = Object.FindObjectsOfType<Light>();
        lights.Clear ();

        foreach (Light light in allLights) {
            if (light.type == LightType.Directional && light != null && light.enabled) {
                lights.Add (GetOrCreateLightState (light));
            }
        }
    }
    #endregion//管理

    #region Manager
    /// <summary>
    /// Always builds a fresh LightState; no existing state is looked up or reused.
    /// </summary>
    private LightState GetOrCreateLightState (Light light) {
        return new LightState {
            Light = light
        };
    }
    #endregion

    #region ShaderWork
    /// <summary>
    /// The order is: one-time material floats, then the per-light arrays, then the global time
    /// vector.
    /// </summary>
    public void UpdateShaderVariables (Camera camera, Material m) {
        SetShaderOnce (m);
        SetLightsByTypeToShader (camera, m);
        SetGlobalShaders ();
    }

    /// <summary>
    /// 设置一个全局的_WeatherMakerTime传入shader
    /// </summary>
    private void SetGlobalShaders () {
        float t = Time.timeSinceLevelLoad;
        // Example: t = 123.4 gives (6.17, 123.4, 6, 123), a slow and a normal clock, each also in
        // whole-number form.
        Vector4 v = new Vector4(t * 0.05f, t, (float)System.Math.Truncate(t * 0.05f), (float)System.Math.Truncate(t));
        Shader.SetGlobalVector(YYShaderIDs._WeatherMakerTime, v);
    }

    private bool hasSetShaderOnce;
    /// <summary>
    /// The flag belongs to the manager, not to the material, so only the material passed on the
    /// first call receives these two values.
    /// </summary>
    private void SetShaderOnce (Material m) {
        if (hasSetShaderOnce) {
            return;
        }

        hasSetShaderOnce = true;
        m.SetFloat(YYShaderIDs._WeatherMakerCloudGlobalShadow, 1f);
        m.SetFloat(YYShaderIDs._WeatherMakerCloudGlobalShadow2, 1f);
    }
    #endregion


    #region Light
    /// <summary>
    /// 设置各种参数到shader
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="m"></param>
    private void SetLightsByTypeToShader (Camera camera, Material m) {
        int count = 0;
        lightColorsDir[0] = Vector4.zero;
        lightVar1Dir[0] = Vector4.zero;

        // An empty list is logged only in play mode; in the editor the arrays are uploaded
        // silently.
        if (Application.isPlaying && lights.Count <= 0) {
            Debug.Log ("没有灯光，请检查");
        }

        // remove missing lights
        for (int i = 0; i < lights.Count; i++) {
            LightState state = lights[i];
            // A destroyed Light compares equal to null in Unity. i-- makes the element that shifts
            // into slot i get checked on the next pass.
            if (state == null || state.Light == null) {
                lights.RemoveAt (i--);
                continue;
            }

            if (state.Light.type == LightType.Directional) {
                // count advances only when the light is accepted. A rejected light writes nothing,
                // so the next light reuses its slot.
                if (ProcessLightProperties (state, camera, ref lightPositionsDir[count], ref lightColorsDir[count], ref lightViewportPositionsDir[count], ref lightPowerDir[count], ref lightVar1Dir[count])) {
                    count++;
                }
            }
        }

        // The number of valid slots is not uploaded from here; only the five arrays are.
        m.SetVectorArray(YYShaderIDs._WeatherMakerDirLightColor, lightColorsDir);
        m.SetVectorArray(YYShaderIDs._WeatherMakerDirLightViewportPosition, lightViewportPositionsDir);
        m.SetVectorArray(YYShaderIDs._WeatherMakerDirLightVar1, lightVar1Dir);
        m.SetVectorArray(YYShaderIDs._WeatherMakerDirLightPosition, lightPositionsDir);
        m.SetVectorArray(YYShaderIDs._WeatherMakerDirLightPower, lightPowerDir);
    }

    private bool ProcessLightProperties (LightState lightState, Camera camera, ref Vector4 pos, ref Vector4 color,
        ref Vector4 viewportPos, ref Vector4 lightPower, ref Vector4 lightVar1) {
        // Returns false before touching any output for a null state or a missing or disabled
        // Light.
        if (lightState == null) {
            return false;
        }

        Light light = lightState.Light;

        if (light == null || !light.enabled) {
            return false;
        }

        // 这个updata没有做什么
        lightVar1.x = lightState.Update (camera);

        // 设置viewportPos
        SetShaderViewportPosition (light, camera, ref viewportPos, ref lightVar1);

        // Intensity rides in the w channel alongside the RGB colour.
        color = new Vector4 (light.color.r, light.color.g, light.color.b, light.intensity);
        lightPower = Vector4.zero;
        // pos is the unit direction pointing back toward the light, with w fixed at -1.
        pos = -light.transform.forward;
        pos.w = -1.0f;

        YYCelestialObject yYCelestialObject;
        // TryGetComponent sets the out value to null when the light has no celestial component,
        // which selects the plain branch below.
        light.TryGetComponent(out yYCelestialObject);
        if (yYCelestialObject != null) {
            bool isSun = yYCelestialObject.IsSun;
            //太阳锥区强度
            lightVar1.z = yYCelestialObject.ShaftMultiplier;

            float i = light.intensity;
            // Horizon boost: intensity 1, pos.y 0.1, HorizonMultiplier (2, 0.5, 4) gives 0.9^4 × 2
            // ≈ 1.31, kept inside [1, 1.5]. With the light overhead (pos.y = 1) the raw value is
            // 0, which is raised to the floor i.
            lightVar1.w = Mathf.Clamp(i * Mathf.Pow(1f - Mathf.Abs(pos.y), yYCelestialObject.HorizonMultiplier.z) * yYCelestialObject.HorizonMultiplier.x, i, i + yYCelestialObject.HorizonMultiplier.y);
        } 

        if (yYCelestialObject == null) {
            // Lights without a celestial component get unit power and multiplier, and still carry
            // their shadow strength in z.
            lightPower = new Vector4(1, 1, light.shadowStrength, 1);
        } else {
            lightPower = new Vector4(yYCelestialObject.LightPower, yYCelestialObject.LightMultiplier, light.shadowStrength, 1);
        }

        return true;
    }

    /// <summary>
    /// 设置VolumeLight所需要的参数
    /// </summary>
    /// <param name="light"></param>
    /// <param name="viewportPosition"></param>
    /// <param name="camera"></param>
    /// <param name="lightVar1"></param>
    private void SetShaderViewportPosition (Light light, Camera camera, ref Vector4 viewportPosition, ref Vector4 lightVar1) {
        // With no camera the viewport slot and lightVar1.y keep whatever they already held.
        if (camera == null) {
            return;
        }

        viewportPosition = camera.WorldToViewportPoint (light.transform.position);
        Vector2 rectMid = new Vector2 ((camera.rect.min.x + camera.rect.max.x) * 0.5f, (camera.rect.min.y + camera.rect.max.y) * 0.5f);
        float centerDist = (((Vector2)viewportPosition) - rectMid).magnitude * 0.5f;
        // Fade by distance from the rect centre: at the centre w equals intensity; a point 1
        // viewport unit away gives centerDist 0.5, so SmoothStep gives 0.5 and w is half the
        // intensity. From 2 units away, w is 0.
        viewportPosition.w = light.intensity * Mathf.SmoothStep (1.0f, 0.0f, centerDist);

        var sunObj = VolumLightSys.Instance.sunObject;
        // Only the sun registered with VolumLightSys gets its viewport position stored back and
        // lightVar1.y zeroed. Other lights leave lightVar1.y as it was in their slot.
        if(sunObj != null && sunObj.Light == light) {
            sunObj.ViewportPosition = viewportPosition;
            lightVar1.y = 0f;// Use SetViewportPositionCoordinatesForLQ本身就是计算了一次的和上面数值不同 lightVar1.y改变要改shader，这里选择不改
            return;
        }

    }
    #endregion
}
