/*
 * Holds one instanced draw: a mesh and material drawn at an array of matrices, with per-draw
 * lightmap and light-probe data. TryUpdate builds that data once after creation or Clear: a
 * constant buffer of lightmap scale-offsets, the lightmap texture, a cull-mode override and light
 * probes sampled at each matrix's translation. DrawForwardPass then records the draw into a
 * command buffer supplied by its owner.
 */
using SrpEngine.Attribute;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Modules
{
    public class GPUInstancing
    {
        public Mesh mesh;
        public Material material;
        public MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
        public Matrix4x4[] matrices;
        public int lightmapIndex;
        public List<Vector4> lightmapScaleOffset;
        public bool oddNegativeScaling;

        /// <summary>
        /// True until TryUpdate runs and again after Clear, so the per-draw data is built once per
        /// use of a pooled entry.
        /// </summary>
        bool isDirty = true;
        /// <summary>
        /// Scratch list shared by every instance; it is emptied and refilled on each update.
        /// </summary>
        static List<Vector3> postions = new List<Vector3>();

        static int CullModeId = Shader.PropertyToID("_CullMode");
        static int InstancingPerDrawId = Shader.PropertyToID("InstancingPerDraw");

        ComputeBuffer computeBuffer;

        public void Clear()
        {
            isDirty = true;
            propertyBlock.Clear();
            lightmapScaleOffset = null;
            // Disposes the GPU buffer so the next use builds one for its own scale-offsets.
            if (null != computeBuffer)
            {
                computeBuffer.Dispose();
                computeBuffer = null;
            }
        }

        public void TryUpdate(LightmapData[] lightmaps)
        {
            if (!isDirty) { return; }
            isDirty = false;

            UpdateBuffer();
            UpdateMaterialProperty(lightmaps);
        }
        void UpdateMaterialProperty(LightmapData[] lightmaps)
        {
            // Binds the lightmap only when the index is in range and that lightmap has a color
            // texture; a negative index means no lightmap.
            if(lightmapIndex >= 0 && lightmapIndex < lightmaps.Length && null != lightmaps[lightmapIndex].lightmapColor)
            {
                propertyBlock.SetTexture("unity_Lightmap", lightmaps[lightmapIndex].lightmapColor);
            }

            if (oddNegativeScaling)
            {
                // Sets _CullMode to 1, which is Front in Unity's CullMode enum, for transforms
                // with odd negative scaling.
                propertyBlock.SetFloat(CullModeId, 1);
            }

            postions.Clear();
            for (int i = 0; i < matrices.Length; ++i)
            {
                // The translation column of each matrix gives the instance position used for probe
                // sampling.
                postions.Add(new Vector3(matrices[i].m03, matrices[i].m13, matrices[i].m23));
            }

            LightProbeUtility.SampleLightProbe(postions, propertyBlock);
        }


        unsafe void UpdateBuffer()
        {
            // 由于传递的Buffer将和Pool打成一个Bundle, 不允许跨Bundle读Buffer
            if (null == computeBuffer && null != lightmapScaleOffset && lightmapScaleOffset.Count > 0)
            {
                // Creates one constant element whose stride covers every offset at 16 bytes per
                // float4, so three offsets give a 48-byte stride; the unsafe context is needed for
                // sizeof(float4).
                computeBuffer = new ComputeBuffer(1, lightmapScaleOffset.Count * sizeof(float4), ComputeBufferType.Constant);
                computeBuffer.SetData(lightmapScaleOffset);
            }
        }

        public void DrawForwardPass(PipelineContext pipelineContext, CommandBuffer cmd)
        {
            // Pass lookup falls back from Forward to Forward_Mid to Forward_Low; if none of these
            // passes exists, passIndex stays -1.
            int passIndex = -1;
            if (passIndex == -1)
            {
                passIndex = material.FindPass(ShaderPassName.Forward);
            }
            if (passIndex == -1)
            {
                passIndex = material.FindPass(ShaderPassName.Forward_Mid);
            }
            if (passIndex == -1)
            {
                passIndex = material.FindPass(ShaderPassName.Forward_Low);
            }

            material.enableInstancing = true;

            // The keyword follows each entry's lightmap index, and GPUInstances switches it off
            // after the last draw.
            CoreUtils.SetKeyword(cmd, "LIGHTMAP_ON", lightmapIndex >= 0);

            if (null != computeBuffer)
            {
                // Binds the buffer globally under InstancingPerDraw at offset 0 with its full size
                // of count times stride.
                cmd.SetGlobalConstantBuffer(computeBuffer, InstancingPerDrawId, 0, computeBuffer.count * computeBuffer.stride);
            }
            cmd.DrawMeshInstanced(mesh, 0, material, passIndex, matrices, matrices.Length, propertyBlock);
        }




    }
}
