/*
 * Holds everything GPUSkinRenderers uploads for a frame. That covers the main clip's bone texture,
 * frame length, width and start time, an optional blend clip with its progress, and the bind-poses
 * texture. GPUSkinLayerController fills it, and GPUSkinRenderers compares it with the last upload
 * to skip unchanged frames.
 */
using UnityEngine;

namespace GPUSkin
{
    public struct GPUSkinMaterialData
    {
        public bool isBlend;
        public int boneCount;
        public float blendProgress;
        public bool isLooping;
        public bool isFrameRate60;
        public int frameLength;
        public int boneTexWidth;
        public float setStateTime;
        public Texture boneTex;
        public bool blendIsLooping;
        public int blendFrameLength;
        public int blendBoneTexWidth;
        public float blendSetStateTime;
        public Texture blendBoneTex;
        public Texture bindPosesTex;

        /// <summary>
        /// Compares all fields except isFrameRate60, boneTexWidth and blendBoneTexWidth. Textures
        /// compare by UnityEngine.Object equality.
        /// </summary>
        public static bool operator ==(GPUSkinMaterialData a, GPUSkinMaterialData b)
        {
            return a.isBlend == b.isBlend
                && a.boneCount == b.boneCount
                && a.blendProgress == b.blendProgress
                && a.isLooping == b.isLooping
                && a.frameLength == b.frameLength
                && a.setStateTime == b.setStateTime
                && a.boneTex == b.boneTex
                && a.blendIsLooping == b.blendIsLooping
                && a.blendSetStateTime == b.blendSetStateTime
                && a.blendFrameLength == b.blendFrameLength
                && a.blendBoneTex == b.blendBoneTex
                && a.bindPosesTex == b.bindPosesTex;
        }

        public static bool operator !=(GPUSkinMaterialData a, GPUSkinMaterialData b)
        {
            return !(a == b);
        }
    }
}
