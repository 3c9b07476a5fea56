/*
 * MonoBehaviour on a GPU-skinned character that pushes animation state to its mesh renderers
 * through material property blocks. On enable, it takes a reference on the shared bind-poses
 * texture when isExBindPoses is set, gives every child mesh a fixed bounds box, and turns
 * rendering back on; OnDisable drops the reference. PlayState hides the renderers while the shared
 * bind poses are still loading. It rewrites the property blocks only when the material data or the
 * bind-poses texture changed since the last upload.
 */
using SrpEngine.WebGL;
using UnityEngine;

namespace GPUSkin
{

    //GPUSKIN 组件(挂在Role身上的GPUSkinRenderers)
    public class GPUSkinRenderers : MonoBehaviour
    {
        public bool isExBindPoses;
        public MeshRenderer[] meshRenderers;
        public Matrix4x4[] worldToLocalMatrixs;
        private Bounds bounds;
        private MeshFilter[] meshFilters;
        private GPUSkinMaterialData lastMaterialData;
        private Texture lastBindPosTex;
        private void OnEnable()
        {
            if (isExBindPoses)
            {
                GPUSkinBindPosesEx.Instance.IncRef();
            }
            // A box centred on the local origin, 5 units per side, so it reaches 2.5 in each
            // direction. It is also kept for GetBounds.
            bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(5f, 5f, 5.0f));
            SetSharedMeshBounds(bounds);
            SetRenderingOff(false);
        }

        public void SetSharedMeshBounds(Bounds bounds)
        {
            if (meshRenderers == null) return;

            if (meshFilters == null)
            {
                // Looked up once and cached, so children added later are not included.
                meshFilters = GetComponentsInChildren<MeshFilter>();
            }
            for (int i = 0; i < meshFilters.Length; i++)
            {
                if (meshFilters[i].sharedMesh == null) continue;

                // Setting sharedMesh.bounds changes the mesh asset itself, so every renderer that
                // shares the mesh gets these bounds.
                meshFilters[i].sharedMesh.bounds = bounds;
            }

        }

        public Bounds GetBounds()
        {
            return bounds;
        }

        private void OnDisable()
        {
            if (isExBindPoses)
            {
                GPUSkinBindPosesEx.Instance.DecRef();
            }
            lastBindPosTex = null;
        }

        public void SetRenderingOff(bool off)
        {
            if (meshRenderers == null) return;

            for (int i = 0; i < meshRenderers.Length; i++)
            {
                if (meshRenderers[i] == null) continue;
                meshRenderers[i].forceRenderingOff = off;
                // Also reports the state to RendererVisibles under the NotAround reason.
                RendererVisibles.SetForceRenderingOff(meshRenderers[i], off, RendererVisibles.RenderingReason.NotAround);
            }
        }

        public void PlayState(GPUSkinMaterialData materialData)
        {
            // Needs exactly one world-to-local matrix per renderer, matched by index.
            if (meshRenderers == null || worldToLocalMatrixs == null || worldToLocalMatrixs.Length != meshRenderers.Length) return;

            bool mateDataChanged = false;

            if (!mateDataChanged && materialData != lastMaterialData)
            {
                mateDataChanged = true;
            }
            Texture exBindPoses = null;
            
            if (isExBindPoses)
            {
                exBindPoses = GPUSkinBindPosesEx.Instance.GetBindPosesTex();
                if (exBindPoses == null)
                {
                    // While the shared texture is loading, the renderers stay hidden, and
                    // lastMaterialData is left as it was so the next call tries again.
                    SetRenderingOff(true);
                    return;
                }
            }
            var trueBindPosesTex = (exBindPoses == null) ? materialData.bindPosesTex : exBindPoses;
            // Nothing is uploaded when neither the data nor the bind-poses texture changed.
            if (!mateDataChanged && lastBindPosTex == trueBindPosesTex)
            {
                return;
            }
            lastBindPosTex = trueBindPosesTex;
            lastMaterialData = materialData;
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                var meshRenderer = meshRenderers[i];
                if (meshRenderer == null) continue;

                // skinInfo1 packs the bone count, the blend progress (0 when not blending), the
                // bind-poses width (0 without one) and the 60 fps flag. skinInfo2 packs the start
                // time, frame length, bone texture width and looping flag.
                var skinInfo1 = new Vector4(materialData.boneCount, materialData.isBlend ? materialData.blendProgress : 0, trueBindPosesTex != null ? trueBindPosesTex.width : 0, materialData.isFrameRate60 ? 1 : 0);
                var skinInfo2 = new Vector4(materialData.setStateTime, materialData.frameLength, materialData.boneTexWidth, materialData.isLooping ? 1 : 0);

                
                MaterialPropertyBlocks.SetPropertyBlockTexture(meshRenderer, GPUSkinShaderID.bindPosesTexID, trueBindPosesTex, false);
                MaterialPropertyBlocks.SetPropertyBlockTexture(meshRenderer, GPUSkinShaderID.boneTexID, materialData.boneTex, false);
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.skinInfo1ID, skinInfo1, false);
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.skinInfo2ID, skinInfo2, false);
                // Only the first three rows of each world-to-local matrix are sent.
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.worldToLocalMatrixs0ID, worldToLocalMatrixs[i].GetRow(0), false);
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.worldToLocalMatrixs1ID, worldToLocalMatrixs[i].GetRow(1), false);
                MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.worldToLocalMatrixs2ID, worldToLocalMatrixs[i].GetRow(2), false);

                if (!materialData.isBlend)
                {
                    // Without a blend, the blend texture is cleared and _SkinInfo3 keeps its last
                    // value.
                    MaterialPropertyBlocks.SetPropertyBlockTexture(meshRenderer, GPUSkinShaderID.blendBoneTexID, null, false);
                }
                else
                {
                    var skinInfo3 = new Vector4(materialData.blendSetStateTime, materialData.blendFrameLength, materialData.blendBoneTexWidth, materialData.blendIsLooping ? 1 : 0);
                    MaterialPropertyBlocks.SetPropertyBlockVector(meshRenderer, GPUSkinShaderID.skinInfo3ID, skinInfo3, false);
                    MaterialPropertyBlocks.SetPropertyBlockTexture(meshRenderer, GPUSkinShaderID.blendBoneTexID, materialData.blendBoneTex, false);
                }
            }
        }
    }
}
