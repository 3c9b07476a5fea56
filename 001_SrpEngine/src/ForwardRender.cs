/*
 * Runs the forward rendering frame as an ordered list of IExecute stages that all share one
 * PipelineContext. Each entry point broadcasts a ProcessStep to every stage in list order:
 * MonitorRenderBegin once per frame, then CameraRenderBegin, CameraRender and CameraRenderEnd for
 * each camera, then MonitorRenderEnd. Dispose sends PipelineDispose. Before any camera renders,
 * MonitorRenderBegin asks the stages for AttributeFlag values per camera, and CameraRender uses
 * those to tell stages what the current and later cameras need.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SrpEngine.Culling;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class ForwardRender
    {
        /// <summary>
        /// Pairs a stage with its type name, read once when the item is built.
        /// </summary>
        struct PipelineExecuteItem
        {
            public IExecute execute;
            public string name;
            public PipelineExecuteItem(IExecute execute)
            {
                this.execute = execute;
                this.name = execute.GetType().Name;
            }
        }
        /// <summary>
        /// Holds one entry per camera, in the order of the cameras list given to
        /// MonitorRenderBegin.
        /// </summary>
        List<AttributeFlag> attributeFlags = new List<AttributeFlag>();

        PipelineContext pipelineContext;
        ShaderConstants shaderConstants;
        RenderTarget renderTarget;
        ForwardLight forwardLight;
        MainShadowmap mainShadowmap;
        EarlyDrawPass earlyDrawPass;
        DepthMap depthMap;
        DrawPass drawPass;

        List<PipelineExecuteItem> executeList;

        PostProcessing postProcessing;
        public ForwardRender(CaldadexRenderPipelineAsset asset)
        {
            // List order is execution order for every step. The shared executers, features, shader
            // constants and render target come first, then culling, lighting, shadows, the early
            // pass, the depth map, the main draw pass, and post processing last.
            pipelineContext = new PipelineContext(asset);
            
            executeList = new List<PipelineExecuteItem>();            
            executeList.Add(new PipelineExecuteItem(Executers.Instance));
            executeList.Add(new PipelineExecuteItem(Features.Instance));
            shaderConstants = new ShaderConstants();
            executeList.Add(new PipelineExecuteItem(shaderConstants));
            renderTarget = new RenderTarget();
            executeList.Add(new PipelineExecuteItem(renderTarget));
            executeList.Add(new PipelineExecuteItem(Cullings.Instance));

            forwardLight = new ForwardLight();
            executeList.Add(new PipelineExecuteItem(forwardLight));
            mainShadowmap = new MainShadowmap();
            executeList.Add(new PipelineExecuteItem(mainShadowmap));
            earlyDrawPass = new EarlyDrawPass();
            executeList.Add(new PipelineExecuteItem(earlyDrawPass));
            depthMap = new DepthMap();
            executeList.Add(new PipelineExecuteItem(depthMap));
            // The draw pass is handed the depth map stage at construction.
            drawPass = new DrawPass(depthMap);
            executeList.Add(new PipelineExecuteItem(drawPass));
            postProcessing = new PostProcessing();
            executeList.Add(new PipelineExecuteItem(postProcessing));
        }

        public void MonitorRenderBegin(ScriptableRenderContext context, List<Camera> cameras)
        {
            // The cameras and context are refreshed before the stages see MonitorRenderBegin, so
            // stages read this frame's camera list and render context.
            Cameras.SetCameras(cameras);

            pipelineContext.OnMonitorRenderBegin();
            pipelineContext.AssemblySetting();
            pipelineContext.context = context;

            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.MonitorRenderBegin, pipelineContext);
            }

            attributeFlags.Clear();
            for(int i = 0; i < cameras.Count; i++)
            {
                // The camera fields on the context are set here so the GetAttributeFlag calls
                // below can read the tag of the camera being asked about. CameraRenderBegin sets
                // them again for the actual render.
                pipelineContext.camera = cameras[i];
                pipelineContext.cameraTag = Cameras.GetCameraTag(cameras[i]);
                pipelineContext.isMainCamera = pipelineContext.cameraTag == CameraTag.MainCamera;
                pipelineContext.isEditModeCamera = pipelineContext.cameraTag == CameraTag.SceneCamera;
                pipelineContext.isUIcamera = pipelineContext.cameraTag == CameraTag.UICamera;
                pipelineContext.isUISceneCamera = pipelineContext.cameraTag == CameraTag.UISceneCamera;

                AttributeFlag attributeFlag = AttributeFlag.None;

                attributeFlag |= this.postProcessing.GetAttributeFlag(pipelineContext);
                attributeFlag |= this.depthMap.GetAttributeFlag(pipelineContext);
                attributeFlag |= this.mainShadowmap.GetAttributeFlag(pipelineContext);
                attributeFlag |= this.drawPass.GetAttributeFlag(pipelineContext);
                attributeFlag |= Features.Instance.GetAttributeFlag(pipelineContext);
                attributeFlag |= Cullings.Instance.GetAttributeFlag(pipelineContext);
                attributeFlag |= Modules.Effects.Instance.GetAttributeFlag(pipelineContext);
                // Any camera that needs a depth map, with or without transparent depth, is also
                // marked Intermediate.
                if((attributeFlag & AttributeFlag.DepthMap) != 0 || (attributeFlag & AttributeFlag.IncludeTransparentDepthMap) != 0)
                {
                    attributeFlag |= AttributeFlag.Intermediate;
                }
                attributeFlags.Add(attributeFlag);
            }
        }		

        public void CameraRenderBegin(Camera camera)
        {
            pipelineContext.OnCameraRenderBegin();
            pipelineContext.camera = camera;
            pipelineContext.cameraTag = Cameras.GetCameraTag(camera);
            pipelineContext.isMainCamera = pipelineContext.cameraTag == CameraTag.MainCamera;
            pipelineContext.isEditModeCamera = pipelineContext.cameraTag == CameraTag.SceneCamera;
            pipelineContext.isUIcamera = pipelineContext.cameraTag == CameraTag.UICamera;
            pipelineContext.isUISceneCamera = pipelineContext.cameraTag == CameraTag.UISceneCamera;
            // This counter indexes attributeFlags, so cameras must render in the same order as the
            // list given to MonitorRenderBegin.
            pipelineContext.cameraRenderIndex++;

            // The current camera is published after the context fields are filled and before the
            // stages run.
            Cameras.SetCurrentCamera(pipelineContext);

            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.CameraRenderBegin, pipelineContext);
            }
        }

        public void CameraRender(Camera camera)
        {
            // Camera properties are set on the render context before culling and drawing for this
            // camera.
            pipelineContext.context.SetupCameraProperties(camera);

            pipelineContext.cullingResults = RenderPipelineUtil.GetCullingResults(pipelineContext);

            AttributeFlag attributeFlag = attributeFlags[pipelineContext.cameraRenderIndex];
            pipelineContext.curCameraAtrributeFlag = attributeFlag;
            pipelineContext.camerasAttributeFlag = AttributeFlag.None;
            // camerasAttributeFlag unions this camera's flags with all later cameras' flags, and
            // nextCamerasAttributeFlag unions only the later ones. For example, with flags A, B, C
            // and index 1, they become B|C and C.
            for (int i = pipelineContext.cameraRenderIndex; i < attributeFlags.Count; i++)
            {
                pipelineContext.camerasAttributeFlag |= attributeFlags[i];
            }
            pipelineContext.nextCamerasAttributeFlag = AttributeFlag.None;
            for (int i = pipelineContext.cameraRenderIndex + 1; i < attributeFlags.Count; i++)
            {
                pipelineContext.nextCamerasAttributeFlag |= attributeFlags[i];
            }

            // The depth draw mode is chosen from these flags before any stage draws.
            depthMap.CalcDepthDrawMode(pipelineContext);

            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.CamerRender, pipelineContext);
            }

            // Runs after every stage has handled CamerRender for this camera.
            earlyDrawPass.OnCameraRenderExecuteComplete(pipelineContext);
        }

        public void CameraRenderEnd(Camera camera)
        {
            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.CamerRenderEnd, pipelineContext);
            }
        }

        public void MonitorRenderEnd()
        {
            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.MonitorRenderEnd, pipelineContext);
            }
        }

        [Conditional("UNITY_EDITOR")]
        private void DrawGizmos(PipelineContext pipelineContext, GizmoSubset gizmoSubset)
        {
        }

        public void Dispose()
        {
            foreach (PipelineExecuteItem item in executeList)
            {
                item.execute.Execute(ProcessStep.PipelineDispose, pipelineContext);
            }
            // Context cleanup follows the stages' own dispose handling.
            pipelineContext.OnPipelineDispose();
        }
    }
}
