/*
 * Caches Shader.PropertyToID handles for the skinning shader properties, so GPUSkinRenderers sets
 * property blocks by integer ID rather than by string name. The three matrix IDs receive rows 0 to
 * 2 of each renderer's world-to-local matrix.
 */
using UnityEngine;

namespace GPUSkin
{
    public class GPUSkinShaderID
    {
        public static readonly int boneTexID = Shader.PropertyToID("_BoneTex");
        public static readonly int bindPosesTexID = Shader.PropertyToID("_BindPosesTex");
        public static readonly int blendBoneTexID = Shader.PropertyToID("_BlendBoneTex");
        public static readonly int skinInfo1ID = Shader.PropertyToID("_SkinInfo1");
        public static readonly int skinInfo2ID = Shader.PropertyToID("_SkinInfo2");
        public static readonly int skinInfo3ID = Shader.PropertyToID("_SkinInfo3");
        public static readonly int worldToLocalMatrixs0ID = Shader.PropertyToID("_WorldToLocalMatrixs0");
        public static readonly int worldToLocalMatrixs1ID = Shader.PropertyToID("_WorldToLocalMatrixs1");
        public static readonly int worldToLocalMatrixs2ID = Shader.PropertyToID("_WorldToLocalMatrixs2");
    }
}
