/*
 * Serializable shadow configuration. Its Update method normalizes the three cascade split values
 * to the selected cascade option, and its getters turn the cascade and shadowmap enums into a
 * cascade count and a pixel size.
 */
using UnityEngine;

namespace SrpEngine{
    [System.Serializable]
    public class PipelineShadowSetting{
        
        [Tooltip("参与实时投影的RenderingLayerMask")]
        [EnumMulti]
        public RenderingLayerMask renderingLayerMask = RenderingLayerMask.ShadowCaster;
        
        [Tooltip("是否支持实时阴影, 要真正的实时阴影还需要要Light里开启")]
        public bool isSupportShadow;
        public float shadowDepthBias = 1.0f;
        public float shadowNormalBias = 1.0f;
        public float shadowDistance = 70.0f;
        public ShadowCascadesOption shadowCascades = ShadowCascadesOption.FourCascades;
        
        [Tooltip("是否支持软阴影，注意要真正的软阴影还需要要Light里开启")]
        public bool isSupportSoftShadow;
        
        [Range(0, 50.0f)]
        public float csSplit1 = 3.35f;

        [Range(0, 50.0f)]
        public float csSplit2 = 10.0f;

        [Range(0, 50.0f)]
        public float csSplit3 = 23.35f;
        
        public ShadowmapResolution shadowmapResolution;
        
        [Tooltip("是否开启屏空间阴影")]
        public bool useScreenShadow;
        
        [Tooltip("阴影的强弱，越大则越黑")]
        [Range(0,1.0f)]
        public float screenShadowIntensity = 0.5f;
        
        [Tooltip("用于计算屏幕空间阴影的Shader")]
        public Shader screenShadowShader;
      
        /// <summary>
        /// Update rewrites the serialized split fields in place, so values typed into the inspector
        /// are replaced by their normalized form.
        /// </summary>
        public void Update(PipelineContext pipelineContext)
        {
            // With no cascades only the first split keeps a value, fixed at 1.0, and the other two
            // are zeroed.
            if(shadowCascades == ShadowCascadesOption.NoCascades)
            {
                csSplit1 = 1.0f;
                csSplit2 = 0.0f;
                csSplit3 = 0.0f;
            }
            
            if(shadowCascades == ShadowCascadesOption.TwoCascades)
            {
                csSplit1 = Mathf.Clamp(csSplit1, 0.01f, 50.0f);
                csSplit2 = 0.0f;
                csSplit3 = 0.0f;
            }

            // Splits are clamped in the order 1, 2, 3, so each bound uses the already-clamped
            // previous split; the result rises with at least 0.1 between neighbours. Example: 12,
            // 10, 23.35 becomes 9.9 (capped at split2 minus 0.1), then 10.0, then 23.35.
            if(shadowCascades == ShadowCascadesOption.FourCascades)
            {
                csSplit1 = Mathf.Clamp(csSplit1, 0.01f, Mathf.Max(csSplit2 - 0.1f, 0.01f));
                csSplit2 = Mathf.Clamp(csSplit2, csSplit1 + 0.1f, Mathf.Max(csSplit3 - 0.1f, csSplit1 + 0.1f));
                csSplit3 = Mathf.Clamp(csSplit3, csSplit2 + 0.1f, 50.0f);
            }
        }

        /// <summary>
        /// Any option other than Two or Four cascades, including NoCascades, counts as one cascade.
        /// </summary>
        public int GetCascadesCount()
        {
            if(shadowCascades == ShadowCascadesOption.TwoCascades)
            {
                return 2;
            }
            else if(shadowCascades == ShadowCascadesOption.FourCascades)
            {
                return 4;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Only Resolution1024 maps to 1024; every other enum value yields 2048.
        /// </summary>
        public int GetShadowmapResoulution()
        {
            if(shadowmapResolution == ShadowmapResolution.Resolution1024)
            {
                return 1024;
            }
            return 2048;
        }
    }
};
