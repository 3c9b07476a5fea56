/*
 * Pushes global shader values in two phases chosen by Execute: on the engine render step it sets
 * time, ambient glossy color and subtractive shadow color, and on each camera render step it sets
 * camera position, screen size, a rotation-only camera matrix and a mip flag. The property ids are
 * static fields filled by the constructor, so an instance must be constructed before Execute runs,
 * and all instances share the same ids.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class ShaderConstants : IExecute
    {
        static int timeId;
        static int time2Id;
        static int glossyEnvironmentColorId;
        static int subtractiveShadowColorId;
        static int worldSpaceCameraPosId;
        static int screenParamsId;
        static int cameraRotationId;
        static int isUseMipmapLODLevel0Id;

        public ShaderConstants()
        {
            timeId = Shader.PropertyToID("_Time"); //内置参数，这里只作测试
            time2Id = Shader.PropertyToID("_Time2");
            glossyEnvironmentColorId = Shader.PropertyToID("_GlossyEnvironmentColor");
            subtractiveShadowColorId = Shader.PropertyToID("_SubtractiveShadowColor");
            worldSpaceCameraPosId = Shader.PropertyToID("_WorldSpaceCameraPos");
            screenParamsId = Shader.PropertyToID("_ScreenParams");
            cameraRotationId = Shader.PropertyToID("_CameraRotation");
            isUseMipmapLODLevel0Id = Shader.PropertyToID("_IsUseMipmapLODLevel0");
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // Steps other than MonitorRenderBegin and CamerRender fall through and set nothing.
            if (ProcessStep.MonitorRenderBegin == processStep)
            {
                OnMonitorRender(pipelineContext);
            }
            else if (ProcessStep.CamerRender == processStep)
            {
                OnCameraRender(pipelineContext);
            }
        }

        private void OnMonitorRender(PipelineContext pipelineContext)
        {
            // Each component scales the elapsed time differently; at Time.time = 10 this sets
            // (0.5, 10, 20, 30).
            Shader.SetGlobalVector(time2Id, Time.time * new Vector4(0.05f, 1f, 2f, 3f));
            SphericalHarmonicsL2 sh = RenderSettings.ambientProbe;
            // Element [channel, 0] is the constant (L0) spherical harmonic term of the ambient
            // probe for red, green and blue, scaled here by the reflection intensity.
            Color linearGlossyColor = new Color(sh[0, 0], sh[1, 0], sh[2, 0]) * RenderSettings.reflectionIntensity;
            Shader.SetGlobalVector(glossyEnvironmentColorId, CoreUtils.ConvertLinearToActiveColorSpace(linearGlossyColor)); //IBL方面的，用来在URP中间加强环境光对自身的影响的
            Shader.SetGlobalVector(subtractiveShadowColorId, CoreUtils.ConvertSRGBToActiveColorSpace(RenderSettings.subtractiveShadowColor));
        }

        private void OnCameraRender(PipelineContext pipelineContext)
        {
            Camera camera = pipelineContext.camera;
            Rect pixelRect = camera.pixelRect;
            Shader.SetGlobalVector(worldSpaceCameraPosId, pipelineContext.camera.transform.position);

            float scaleWidth = pixelRect.width;
            float scaleHeight = pixelRect.height;
            // Uses the _ScreenParams layout, where z and w are 1 + 1/size; a 1920x1080 rect gives
            // z ≈ 1.00052 and w ≈ 1.00093.
            Shader.SetGlobalVector(screenParamsId, new Vector4(scaleWidth, scaleHeight, 1f + 1f / scaleWidth, 1f + 1f / scaleHeight));
            // Zero translation and unit scale leave only the camera's orientation in this matrix.
            Shader.SetGlobalMatrix(cameraRotationId, Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(camera.transform.eulerAngles), Vector3.one));
            // The main camera sets 0 and every other camera sets 1.
            Shader.SetGlobalInt(isUseMipmapLODLevel0Id, pipelineContext.isMainCamera ? 0 : 1);
        }

    }
}
