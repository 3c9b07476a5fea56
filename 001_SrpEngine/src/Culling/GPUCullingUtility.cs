/*
 * Uploads per-camera culling parameters to a culling compute shader through a command buffer, with
 * one helper per test: frustum, HiZ occlusion, screen size, backface and LOD. Each helper reads
 * the PipelineContext settings. When isSceneViewDebug is true, a helper takes its camera data from
 * Cameras.mainCamera instead of the context camera, so the scene view shows the main camera's
 * culling result. The frustum, HiZ, size and backface helpers always write an int on/off flag,
 * even when they skip their other parameters; the LOD helper writes no flag. The HiZ helper
 * depends on the mipmap and view-projection matrix that HizGenerator stores in the context.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Culling
{
    public class GPUCullingUtility
    {
        /// <summary>
        /// Six-plane buffer that the debug path fills in place; the other path replaces this
        /// reference with the array that Cameras.GetFrustumPlanes returns.
        /// </summary>
        static Vector4[] frustumPlanes = new Vector4[6];

        public static void UseFrustumCulling(PipelineContext pipelineContext, CommandBuffer cmd, ComputeShader cullingCS, bool isSceneViewDebug)
        {
            // The bounds stay zero when frustum culling is off, and the planes keep whatever the
            // array last held. Both are still uploaded, and the flag written last carries the
            // on/off state.
            Vector3 boundsMinPos = Vector3.zero;
            Vector3 boundsMaxPos = Vector3.zero;
            bool isUseFrustumCulling = pipelineContext.cullingSetting.useFrustum;
            if (isUseFrustumCulling)
            {
                if (isSceneViewDebug)
                {
                    CameraUtility.GetFrustumPlanes(Cameras.mainCamera, frustumPlanes);
                    CameraUtility.GetFrustumBounds(Cameras.mainCamera, out boundsMinPos, out boundsMaxPos);
                }
                else
                {
                    frustumPlanes = Cameras.GetFrustumPlanes(pipelineContext);
                    Cameras.GetFrustumBounds(pipelineContext, out boundsMinPos, out boundsMaxPos);
                }
             }
            cmd.SetComputeVectorArrayParam(cullingCS, CullingShaderID.FrustumPlanes, frustumPlanes);
            cmd.SetComputeVectorParam(cullingCS, CullingShaderID.FrusutmBoundsMinPos, boundsMinPos);
            cmd.SetComputeVectorParam(cullingCS, CullingShaderID.FrusutmBoundsMaxPos, boundsMaxPos);
            cmd.SetComputeIntParam(cullingCS, CullingShaderID.IsUseFrustumCulling, isUseFrustumCulling ? 1 : 0);
        }

        public static void UseHizCulling(PipelineContext pipelineContext, CommandBuffer cmd, ComputeShader cullingCS, int kernelIndex, bool isSceneViewDebug)
        {
            bool isUseHizCulling = false;
            RenderTexture hizMipmap = pipelineContext.lastHizMipmap;
            // HiZ needs three things: the setting on, a mipmap already published by
            // HizGenerator.TryGenHizMipmap, and either the main camera or the scene-view debug
            // case.
            if (pipelineContext.cullingSetting.hiz.useHiz && null != hizMipmap && (pipelineContext.isMainCamera || isSceneViewDebug))
            {
                // This is the matrix saved together with that mipmap, so the pair must come from
                // the same generation.
                cmd.SetComputeMatrixParam(cullingCS, CullingShaderID.LastCameraVPMatrix, pipelineContext.lastVpMatrix);
                // Example: a 1024x512 mipmap with 5 levels uploads (1024, 512, 5, 0).
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.HizResParams, new Vector4(hizMipmap.width, hizMipmap.height, hizMipmap.mipmapCount, 0));
                isUseHizCulling = true;
            }
            // The texture is bound whether or not HiZ is enabled; IsUseHizCulling carries the
            // on/off state.
            cmd.SetComputeTextureParam(cullingCS, kernelIndex, CullingShaderID.HizMipmap, hizMipmap);
            cmd.SetComputeIntParam(cullingCS, CullingShaderID.IsUseHizCulling, isUseHizCulling ? 1 : 0);
        }

        public static bool UseSizeCulling(PipelineContext pipelineContext, CommandBuffer cmd, ComputeShader cullingCS, bool isSceneViewDebug, float cullingSize = -1f, float cullingNear = 0)
        {
            // The method returns true only when the size parameters were uploaded, so callers know
            // whether size culling is active.
            bool isUseSizeCulling = false;
            SizeSetting sizeSetting = pipelineContext.cullingSetting.sizeCulling;
            if (sizeSetting.useSize && (pipelineContext.isMainCamera || isSceneViewDebug))
            {
                if (isSceneViewDebug)
                {
                    cmd.SetComputeMatrixParam(cullingCS, CullingShaderID.CameraVPMatrix, CameraUtility.GetGpuVpMatrix(Cameras.mainCamera));
                }
                else
                {
                    cmd.SetComputeMatrixParam(cullingCS, CullingShaderID.CameraVPMatrix, Cameras.GetGpuVpMatrix(pipelineContext));
                }
                // These are the width and height of the same camera whose VP matrix was just set.
                var cameraParams = isSceneViewDebug ? new Vector4(Cameras.mainCameraWidth, Cameras.mainCamerHeight) : new Vector4(Cameras.cameraWidth, Cameras.camerHeight);
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraParams, cameraParams);

                Vector3 cameraPos = isSceneViewDebug ? Cameras.GetCameraCullingPosition(Cameras.mainCamera) : Cameras.GetCameraCullingPosition(pipelineContext.camera);
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraPosition, cameraPos);
                // A cullingSize of -1 selects the values from the settings. Example: cullingSize
                // 0.02 with cullingNear 5 uploads (0.02, 5, 0, 0).
                var cullingParams = cullingSize == -1 ? new Vector4(sizeSetting.screenSizeCulling, sizeSetting.cullingNear) : new Vector4(cullingSize, cullingNear);
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CullingSizeParams, cullingParams);
                isUseSizeCulling = true;
            }
            cmd.SetComputeIntParam(cullingCS, CullingShaderID.IsUseSizeCulling, isUseSizeCulling ? 1 : 0);
            return isUseSizeCulling;
        }
        
        public static void UseBackfaceCulling(PipelineContext pipelineContext, CommandBuffer cmd, ComputeShader cullingCS, bool isSceneViewDebug)
        {
            bool isUseBackfaceCulling = false;
            // Only the main camera, or the scene-view debug case, gets backface culling; every
            // other camera gets flag 0.
            if (pipelineContext.isMainCamera || isSceneViewDebug)
            {
                var camera = isSceneViewDebug ? Cameras.mainCamera : pipelineContext.camera;
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraDir, camera.transform.forward);
                isUseBackfaceCulling = true;
            }
            cmd.SetComputeIntParam(cullingCS, CullingShaderID.IsUseBackfaceCulling, isUseBackfaceCulling ? 1 : 0);
        }

        public static void UseLodCulling(PipelineContext pipelineContext, CommandBuffer cmd, ComputeShader cullingCS, bool isSceneViewDebug)
        {
            // This helper writes no enable flag, and for other cameras it uploads nothing. It
            // shares the CameraVPMatrix, CameraParams, CameraDir and CameraPosition IDs with the
            // size and backface helpers, so calling several of them rewrites the same values.
            if (pipelineContext.isMainCamera || isSceneViewDebug)
            {
                Vector4 cameraParams = isSceneViewDebug ? new Vector4(Cameras.mainCameraWidth, Cameras.mainCamerHeight) : new Vector4(Cameras.cameraWidth, Cameras.camerHeight);
                if (isSceneViewDebug)
                {
                    cmd.SetComputeMatrixParam(cullingCS, CullingShaderID.CameraVPMatrix, CameraUtility.GetGpuVpMatrix(Cameras.mainCamera));
                }
                else
                {
                    cmd.SetComputeMatrixParam(cullingCS, CullingShaderID.CameraVPMatrix, Cameras.GetGpuVpMatrix(pipelineContext));
                }
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraParams, cameraParams);

                Camera camera = isSceneViewDebug ? Cameras.mainCamera : pipelineContext.camera;
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraDir, camera.transform.forward);
                cmd.SetComputeVectorParam(cullingCS, CullingShaderID.CameraPosition, Cameras.GetCameraCullingPosition(camera));
            }
        }
    }
}
