/*
 * Copies up to two visible reflection probes into a MaterialPropertyBlock as the unity_SpecCube0
 * and unity_SpecCube1 properties. SampleReflectionProbe walks the culling results in order, skips
 * probes without a texture, and passes each accepted probe with its slot index to
 * UpdateReflectionProbeMaterialProperty. That method writes the cube texture, HDR decode values,
 * box bounds and probe position for the slot.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    /// <summary>
    /// 反射球相关辅助工具接口。
    /// </summary>
    public static class ReflectionProbeUtility
    {
        /// <summary>
        /// 采样反射球。
        /// </summary>
        /// <param name="properties"></param>
        public static void SampleReflectionProbe(
            PipelineContext pipelineContext, 
            MaterialPropertyBlock properties)
        {
            int probeIndex = 0;
            Unity.Collections.NativeArray<VisibleReflectionProbe> visibleReflectionProbes =
                pipelineContext.cullingResults.visibleReflectionProbes;
            int visibleProbeCount = visibleReflectionProbes.Length;
            for (int i = 0; i < visibleProbeCount; ++i)
            {
                VisibleReflectionProbe visibleReflectionProbe = visibleReflectionProbes[i];
                // Probes without a texture do not use up a slot, so the first two textured probes
                // in culling order are the ones written.
                if (null == visibleReflectionProbe.texture)
                    continue;

                // Only two slots exist, so the loop stops once both are filled.
                if (2 <= probeIndex)
                    break;

                // Every probe is passed a weight of 1, but only slot 0 stores it.
                UpdateReflectionProbeMaterialProperty(properties, visibleReflectionProbe.reflectionProbe,
                    probeIndex, 1.0f);
                ++probeIndex;
            }
        }

        /// <summary>
        /// 更新反射球渲染参数。
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="probe"></param>
        /// <param name="effectiveProbeIndex"></param>
        /// <param name="weight"></param>
        static void UpdateReflectionProbeMaterialProperty(MaterialPropertyBlock properties,
            ReflectionProbe probe, int effectiveProbeIndex, float weight)
        {
            Vector3 min = probe.bounds.min;
            Vector3 max = probe.bounds.max;
            // Any index other than 0 or 1 writes nothing.
            if (0 == effectiveProbeIndex)
            {
                properties.SetTexture("unity_SpecCube0", probe.texture);
                properties.SetVector("unity_SpecCube0_HDR", probe.textureHDRDecodeValues);
                // The weight is stored in BoxMin.w; slot 1 always gets 0 there.
                properties.SetVector("unity_SpecCube0_BoxMin", new Vector4(
                    min.x, min.y, min.z, weight));

                properties.SetVector("unity_SpecCube0_BoxMax",
                    new Vector4(max.x, max.y, max.z, 0.0f));
                properties.SetVector("unity_SpecCube0_ProbePosition",
                    probe.gameObject.transform.position);
            }
            else if (1 == effectiveProbeIndex)
            {
                properties.SetTexture("unity_SpecCube1", probe.texture);
                properties.SetVector("unity_SpecCube1_HDR", probe.textureHDRDecodeValues);
                properties.SetVector("unity_SpecCube1_BoxMin", new Vector4(
                    min.x, min.y, min.z, 0.0f));
                properties.SetVector("unity_SpecCube1_BoxMax", new Vector4(
                    max.x, max.y, max.z, 0.0f));
                properties.SetVector("unity_SpecCube1_ProbePosition", probe.gameObject.transform.position);
            }
        }  
    }
}
