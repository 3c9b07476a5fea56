/*
 * Keeps static, process-wide camera state for the render pipeline. SetCameras takes a list of
 * cameras and records the main, UI, UI scene and scene cameras by tag. SetCurrentCamera is then
 * called for each camera to compute its scaled render size and its position. When that camera is
 * the main one, it also copies these values to the main-camera fields. Getters fall back to
 * Camera.main or to a tag search when nothing was recorded. The cache region keeps frustum and
 * matrix results in static buffers and marks them in the PipelineContext's calcedFlag, so repeated
 * requests for the same context reuse them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;
using Unity.Mathematics;

namespace SrpEngine {
    public class Cameras {
          #region 属性
        static int s_defaultWidth = 1334;
        /// <summary>
        /// Render size of the current camera: SetCameras resets it to the defaults and
        /// SetCurrentCamera overwrites it.
        /// </summary>
        static int s_cameraWidth = s_defaultWidth;
        static int s_defaultHeight = 768;
        static int s_cameraHeight = s_defaultHeight;
        /// <summary>
        /// Multiplies the main camera's dimension scale in SetCurrentCamera, unless full resolution
        /// is forced.
        /// </summary>
        static float s_mainCameraFactor = 1.0f;
        static RtDimensionSize s_mainCameraResolution = RtDimensionSize.Full;
        static Vector3 s_cameraPosition;
        /// <summary>
        /// When true, culling position queries return s_cameraCullingPosition instead of a camera's
        /// own position.
        /// </summary>
        static bool s_isOverride = false;
        static Vector3 s_cameraCullingPosition;
        static int s_mainCameraWidth = s_defaultWidth;
        static int s_mainCameraHeight = s_defaultHeight;
        static Vector3 s_mainCameraPosition = Vector3.zero;

        /// <summary>
        /// Set once SetMainCameraIsUseHdr is called; nothing in this class clears it, so the
        /// override stays in force from then on.
        /// </summary>
        static bool isMainCameraHdrOverride = false;
        static bool isMainCameraUseHdr = false;

        /// <summary>
        /// Replaces the computed main camera dimension outright while s_isOverride_MainCameraScale
        /// is set.
        /// </summary>
        static float s_MainCameraScale = 1.0f;
        public static Camera mainCamera {
            get {
                // Unity's bool conversion treats a destroyed camera as false, so a recorded camera
                // that has been destroyed falls back to Camera.main.
                if(!s_mainCamera) {
                    return Camera.main;
                }
                return s_mainCamera;
            }
        }

        public static Camera uiCamera {
            get {
                if(!s_uiCamera) {
                    // While nothing is recorded, every read scans all cameras for the tag again.
                    return GetCameraInTag(CameraTag.UICamera);
                }
                return s_uiCamera;
            }
        }

        public static Camera uiSceneCamera {
            get {
                if(!s_uiSceneCamera) {
                    return GetCameraInTag(CameraTag.UISceneCamera);
                }
                return s_uiSceneCamera;
            }
        }

        public static Camera sceneCamera {
            get {
                if(!s_sceneCamera) {
                    return GetCameraInTag(CameraTag.SceneCamera);
                }
                return s_sceneCamera;
            }
        }

        public static Camera currentCamera {
            get {
                return s_currentCamera;
            }
        }

        public static int cameraWidth {
            get {
                return s_cameraWidth;
            }
        }

        public static int camerHeight {
            get {
                return s_cameraHeight;
            }
        }

        public static int mainCameraWidth {
            get {
                return s_mainCameraWidth;
            }
        }

        public static int mainCamerHeight {
            get {
                return s_mainCameraHeight;
            }
        }

        public static float mainCameraFactor {
            get {
                return s_mainCameraFactor;
            }
            set {
                s_mainCameraFactor = value;
            }
        }
        public static RtDimensionSize mainCameraResolution {
            get {
                return s_mainCameraResolution;
            }
        }

        public static Vector3 cameraPosition {
            get {
                return s_cameraPosition;
            }
        }

        public static Vector3 mainCameraPosition {
            get {
                return s_mainCameraPosition;
            }
        }

        static float s_mainCameraFOV;

        public static float mainCameraFOV {
            get {
                return s_mainCameraFOV;
            }
        }

        public static Vector3 cameraCullingPosition {
            get {
                // Without an override this is the position of the last current camera, which may
                // not be the main camera.
                if(!s_isOverride) {
                    return s_cameraPosition;
                }
                return s_cameraCullingPosition;
            }
        }

        public static Vector3 GetCameraCullingPosition(Camera camera)
        {
            //when SetCameraCullingPosition is Overridden, 
            //it means applying the LOD/culling effect from the latest previous main camera's position,
            //so it should not influence other extra camera
            //The direct modifying of "Camera.main.transform.position" will make CPU CONSUMPTION/DRAW CALLS/?FPS? INCREASE
            //therefore we directly return the main camera's position of LOD/culling during update
            if (!s_isOverride)
            {
                return camera.transform.position;
            }
            return s_cameraCullingPosition;
        }

        public static bool IsMainCameraEnable() {
            // Checks only the camera recorded by SetCameras, not the Camera.main fallback.
            return s_mainCamera != null;
        }

        #endregion

        #region 相机设置
        static Camera s_mainCamera;
        static Camera s_uiCamera;
        static Camera s_uiSceneCamera;
        static Camera s_sceneCamera;
        static Camera s_currentCamera;

        /// <summary>
        /// 强行使用hdr或非hdr， 设置后正交相机也会被强行启用
        /// 如果设置了false， 则不会因为管线asset开启了hdr导致正交相机开启hdr
        /// </summary>
        /// <param name="isHdr"></param>
        public static void SetMainCameraIsUseHdr(bool isHdr) {
            isMainCameraHdrOverride = true;
            isMainCameraUseHdr = isHdr;
        }

        public static bool GetCameraIsUseHdr(PipelineContext pipelineContext) {
            // A per-camera HDR attribute wins. Otherwise the main camera uses the override when
            // one is set, and every other camera follows the quality setting. Example: with the
            // flag clear, a main camera and an override of false, the result is false even if the
            // quality setting enables HDR.
            if((pipelineContext.curCameraAtrributeFlag & AttributeFlag.HDR) != 0) {
                return true;
            } else {
                if(pipelineContext.isMainCamera && isMainCameraHdrOverride) {
                    return isMainCameraUseHdr;
                } else {
                    return pipelineContext.quality.isHDR;
                }
            }
        }

        /// <summary>
        /// 设置相机剔除点
        /// </summary>
        /// <param name="cameraCullingPosition"></param>
        /// <param name="isOverride"></param>
        public static void SetCameraCullingPosition(Vector3 cameraCullingPosition, bool isOverride) {
            // Both values are stored on every call. With isOverride false the position is kept but
            // ignored, and culling queries return camera positions.
            s_isOverride = isOverride;
            s_cameraCullingPosition = cameraCullingPosition;
        }

        static bool s_isUseFullResolution = false;
        /// <summary>
        /// Forces full resolution and a factor of 1 in SetCurrentCamera, and skips the UI and
        /// edit-mode resolution choices; an active main camera scale override still applies.
        /// </summary>
        public static void SetIsUseFullResolution(bool isUseFullResolution) {
            s_isUseFullResolution = isUseFullResolution;
        }


        public static void SetMainCameraScale(float scale, bool isOverride) {
            s_MainCameraScale = scale;
            s_isOverride_MainCameraScale = isOverride;
        }
        static bool s_isOverride_MainCameraScale = false;

        static List<Camera> s_activeCameras;

        public static List<Camera> activeCameras {
            get {
                return s_activeCameras;
            }
        }

        public static int activeCameraCount {
            get {
                return s_activeCameras.Count;
            }
        }

        public static void SetCameras(List<Camera> cameras) {
            s_cameraWidth = s_defaultWidth;
            s_cameraHeight = s_defaultHeight;
            s_mainCamera = null;
            s_uiCamera = null;
            s_currentCamera = null;
            //must reset to null!  
            s_uiSceneCamera = null;
            s_sceneCamera = null;
            
            s_activeCameras = cameras;
            int mainCameraCount = 0;
            // For each tag, a later camera in the list replaces an earlier one. With more than one
            // main camera, the last one is kept and a message is logged.
            foreach(Camera camera in cameras) {
                var tag = GetCameraTag(camera);
                if(tag == CameraTag.MainCamera) {
                    s_mainCamera = camera;
                    mainCameraCount++;
                }

                if(tag == CameraTag.UICamera) {
                    s_uiCamera = camera;
                } else if(tag == CameraTag.UISceneCamera) {
                    s_uiSceneCamera = camera;
                }
                // SceneCamera
                if(tag == CameraTag.SceneCamera) {
                    s_sceneCamera = camera;
                }
            }

            if(mainCameraCount > 1) {
                Debug.LogFormat("[Camers] SetCameras, 管线不支持多个MainCamera");
            }
        }
        /// <summary>
        /// Must run after SetCameras and before any read of cameraWidth, camerHeight or
        /// cameraPosition for this camera, because those hold only the last computed camera.
        /// </summary>
        public static void SetCurrentCamera(PipelineContext pipelineContext) {
            s_currentCamera = pipelineContext.camera;

            RtDimensionSize resolution = pipelineContext.quality.mainCameraResolution;
            // Precedence: forced full resolution first, then the UI camera resolution, then full
            // resolution for edit-mode cameras, otherwise the quality's main camera resolution.
            if(s_isUseFullResolution) {
                resolution = RtDimensionSize.Full;
            } else if(pipelineContext.isUIcamera) {
                resolution = pipelineContext.quality.uiCameraResolution;
            } else if(pipelineContext.isEditModeCamera) {
                resolution = RtDimensionSize.Full;
            }

            // The enum's integer value is scaled by 0.01, so an underlying value of 50 gives 0.5.
            float dimension = (int)resolution * 0.01f;
            float pixelFactor = s_isUseFullResolution ? 1.0f : s_mainCameraFactor;
            if(pipelineContext.isMainCamera) {
                // auto factor setting, create low resolution main rt
                dimension *= pixelFactor;
                if(s_isOverride_MainCameraScale) {
                    dimension = s_MainCameraScale;
                }
                // Records the quality setting, not the resolution chosen above, so forced full
                // resolution does not show here.
                s_mainCameraResolution = pipelineContext.quality.mainCameraResolution;
            }

            int pixelWidth, pixelHeight;
            GetCameraPixelSize(pipelineContext, out pixelWidth, out pixelHeight);
            // Min clamps to the native pixel size, so a dimension above 1 never enlarges the
            // result. For example, 1334 pixels at 0.4 gives 533 after truncation.
            s_cameraWidth = (int)Mathf.Min(pixelWidth * dimension, pixelWidth);
            s_cameraHeight = (int)Mathf.Min(pixelHeight * dimension, pixelHeight);
            s_cameraPosition = s_currentCamera.transform.position;

            if(pipelineContext.isMainCamera) {
                s_mainCameraWidth = s_cameraWidth;
                s_mainCameraHeight = s_cameraHeight;

                s_mainCameraPosition = s_cameraPosition;

                // Recorded only for the main camera; other cameras leave the previous value in
                // place.
                s_mainCameraFOV = s_currentCamera.fieldOfView;
            }
        }

        /// <summary>
        /// Per-tag caches indexed by the CameraTag value, so tag values must stay below 6; a zero
        /// marks an empty slot.
        /// </summary>
        static int[] pixelWidths = new int[6];
        static int[] pixelHeights = new int[6];
        /// <summary>
        /// The device pixel ratio at the last cache clear; it starts at 0.
        /// </summary>
        static float oldPixelRatio = 0;
        private static void GetCameraPixelSize(PipelineContext pipelineContext, out int pixelWidth, out int pixelHeight) {

            pixelWidth = 0;
            pixelHeight = 0;
            // Vertical phone screen width will change:
            // in PC windows, pixelWidth will not HU Hu 
            // in Mac, always correct
            // in iPhone, not correct when 1. Restart, 2. Game Setting 3. Switch Game Form       
            if(SystemInfos.GetIsMobileDevice()) {
                // On mobile, the first width and height read for each tag are kept until a clear,
                // instead of being read from the camera on every call. On other platforms the
                // camera's current size is used directly.
                TryClearPixelSizeCache(pipelineContext);
                if(pixelWidths[(int)pipelineContext.cameraTag] == 0) {
                    pixelWidths[(int)pipelineContext.cameraTag] = s_currentCamera.pixelWidth;
                }
                pixelWidth = pixelWidths[(int)pipelineContext.cameraTag];
                if(pixelHeights[(int)pipelineContext.cameraTag] == 0) {
                    pixelHeights[(int)pipelineContext.cameraTag] = s_currentCamera.pixelHeight;
                }
                pixelHeight = pixelHeights[(int)pipelineContext.cameraTag];
            } else {
                pixelWidth = s_currentCamera.pixelWidth;
                pixelHeight = s_currentCamera.pixelHeight;
            }
        }

        private static void TryClearPixelSizeCache(PipelineContext pipelineContext) {
            // iPhone Screen Resizing cache occur in following:
            // if editor game win minimize, this condition will also fit
            if(oldPixelRatio != SystemInfos.GetDevicePixelRatio()) {
                // A clear needs both a changed pixel ratio and a size that differs from the cached
                // one for this tag. oldPixelRatio is updated only when the clear happens, so a
                // ratio change with no size change is checked again on later calls.
                if(s_currentCamera.pixelWidth != pixelWidths[(int)pipelineContext.cameraTag] || s_currentCamera.pixelHeight != pixelHeights[(int)pipelineContext.cameraTag]) {
                    oldPixelRatio = SystemInfos.GetDevicePixelRatio();
                    for(int i = 0; i < pixelWidths.Length; i++) {
                        pixelWidths[i] = 0;
                    }
                    for(int i = 0; i < pixelHeights.Length; i++) {
                        pixelHeights[i] = 0;
                    }
                }
            }
        }

        public static Camera GetCameraInTag(CameraTag cameraTag) {
            int count = Camera.allCamerasCount;
            // Reuses one buffer and grows it only when there are more cameras than it holds; only
            // the first count entries are read.
            if(allCameras == null || allCameras.Length < count) {
                allCameras = new Camera[count];
            }
            Camera.GetAllCameras(allCameras);
            for(int i = 0; i < count; i++) {
                // Returns the first camera in Unity's list that has the tag, or null if none does.
                if(cameraTag == GetCameraTag(allCameras[i])) {
                    return allCameras[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 获得相机的标签
        /// </summary>
        public static CameraTag GetCameraTag(Camera camera) {
            // Only the MainCamera, UICamera and UISceneCamera Unity tags are recognised; any other
            // tag, or a null camera, maps to Untagged.
            if(null == camera) {
                return CameraTag.Untagged;
            } else if(camera.CompareTag("MainCamera")) {
                return CameraTag.MainCamera;
            } else if(camera.CompareTag("UICamera")) {
                return CameraTag.UICamera;
            } else if(camera.CompareTag("UISceneCamera")) {
                return CameraTag.UISceneCamera;
            } else {
                return CameraTag.Untagged;
            }
        }

        private static Camera[] allCameras = null;
        #endregion

        #region 缓存

        static Vector4[] frustumPlanes = new Vector4[6];

        public static Vector4[] GetFrustumPlanes(PipelineContext pipelineContext) {
            // The flag lives on the context, so each context computes the planes once. Every call
            // returns the same static array instance, which is overwritten whenever any context
            // recomputes it.
            if((pipelineContext.calcedFlag & CameraCalcedFlag.FrustumPlanes) !=0) {
                return frustumPlanes;
            }

            CameraUtility.GetFrustumPlanes(pipelineContext.camera, frustumPlanes);
            pipelineContext.calcedFlag |= CameraCalcedFlag.FrustumPlanes;
            return frustumPlanes;
        }

        static float4[] frustumFloatPlanes = new float4[6];
        public static float4[] GetFrustumFloatPlanes(PipelineContext pipelineContext) {
            var tempFrustumPlanes = GetFrustumPlanes(pipelineContext);
            // Copies all six planes into a shared float4 buffer on every call; the copy itself is
            // not cached.
            for(int i = 0; i < frustumFloatPlanes.Length; i++) {
                frustumFloatPlanes[i] = new float4(tempFrustumPlanes[i]);
            }
            return frustumFloatPlanes;
        }

        public static void GetFrustumPlanes(PipelineContext pipelineContext, Unity.Collections.NativeArray<float4> nativeArray) {
            var tempFrustumPlanes = GetFrustumPlanes(pipelineContext);
            // Copies as many planes as the native array holds, so its length must not exceed six.
            for(int i = 0; i < nativeArray.Length; i++) {
                nativeArray[i] = new float4(tempFrustumPlanes[i]);
            }
        }

        static Vector3[] frustumCorners = new Vector3[8];

        public static Vector3[] GetFrustumCorners(PipelineContext pipelineContext) {
            // Fills eight corners, with the same caching rule as the planes.
            if((pipelineContext.calcedFlag & CameraCalcedFlag.FrustumCorners) != 0) {
                return frustumCorners;
            }

            CameraUtility.GetFrustumCorners(pipelineContext.camera, frustumCorners);

            pipelineContext.calcedFlag |= CameraCalcedFlag.FrustumCorners;
            return frustumCorners;
        }

        static Vector3 frustumBoundsMinPos;
        static Vector3 frustumBoundsMaxPos;
        public static void GetFrustumBounds(PipelineContext pipelineContext, out Vector3 minPos, out Vector3 maxPos) {
            // Returns the bounds through out parameters and caches them in two statics under the
            // FrustumBounds flag.
            if((pipelineContext.calcedFlag & CameraCalcedFlag.FrustumBounds) != 0) {
                minPos = frustumBoundsMinPos;
                maxPos = frustumBoundsMaxPos;
                return;
            }

            CameraUtility.GetFrustumBounds(pipelineContext.camera, out minPos, out maxPos);

            pipelineContext.calcedFlag |= CameraCalcedFlag.FrustumBounds;
            frustumBoundsMinPos = minPos;
            frustumBoundsMaxPos = maxPos;
        }

        static Matrix4x4 vpMatrixGpu;
        public static Matrix4x4 GetGpuVpMatrix(PipelineContext pipelineContext) {
            // The matrix is cached by value under the GPUVpMatrix flag, computed with false as the
            // second argument.
            if((pipelineContext.calcedFlag & CameraCalcedFlag.GPUVpMatrix) != 0) {
                return vpMatrixGpu;
            }

            vpMatrixGpu = CameraUtility.GetGpuVpMatrix(pipelineContext.camera, false);

            pipelineContext.calcedFlag |= CameraCalcedFlag.GPUVpMatrix;
            return vpMatrixGpu;
        }

        static Matrix4x4 vpMatrixCpu;
        public static Matrix4x4 GetCpuVpMatrix(PipelineContext pipelineContext) {
            if((pipelineContext.calcedFlag & CameraCalcedFlag.CPUVpMatrix) != 0) {
                return vpMatrixCpu;
            }

            vpMatrixCpu = CameraUtility.GetCpuVpMatrix(pipelineContext.camera);

            pipelineContext.calcedFlag |= CameraCalcedFlag.CPUVpMatrix;
            return vpMatrixCpu;
        }

        #endregion
    }

}
