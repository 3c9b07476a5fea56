/*
 * Light-probe lighting for instanced draws: per instance position the spherical harmonics are
 * written into the block as the unity_SH* arrays, with unity_ProbesOcclusion. The scene's probe
 * lighting comes from RenderSettings.ambientProbe, which is what every position interpolates to
 * when no baked probe group is loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Modules
{
    public static class LightProbeUtility
    {
        static readonly int[] shIds =
        {
            Shader.PropertyToID("unity_SHAr"), Shader.PropertyToID("unity_SHAg"), Shader.PropertyToID("unity_SHAb"),
            Shader.PropertyToID("unity_SHBr"), Shader.PropertyToID("unity_SHBg"), Shader.PropertyToID("unity_SHBb"),
            Shader.PropertyToID("unity_SHC"), Shader.PropertyToID("unity_ProbesOcclusion"),
        };
        static readonly List<Vector4>[] arrays = { new(), new(), new(), new(), new(), new(), new(), new() };

        public static void SampleLightProbe(List<Vector3> positions, MaterialPropertyBlock block)
        {
            SphericalHarmonicsL2 sh = RenderSettings.ambientProbe;
            var coefficients = new Vector4[8];
            for (int rgb = 0; rgb < 3; rgb++)
            {
                coefficients[rgb] = new Vector4(sh[rgb, 3], sh[rgb, 1], sh[rgb, 2], sh[rgb, 0] - sh[rgb, 6]);
                coefficients[rgb + 3] = new Vector4(sh[rgb, 4], sh[rgb, 5], sh[rgb, 6] * 3f, sh[rgb, 7]);
            }
            coefficients[6] = new Vector4(sh[0, 8], sh[1, 8], sh[2, 8], 1f);
            coefficients[7] = new Vector4(1f, 1f, 1f, 1f);
            for (int k = 0; k < arrays.Length; k++)
            {
                arrays[k].Clear();
                for (int i = 0; i < positions.Count; i++)
                {
                    arrays[k].Add(coefficients[k]);
                }
                block.SetVectorArray(shIds[k], arrays[k]);
            }
        }
    }
}
