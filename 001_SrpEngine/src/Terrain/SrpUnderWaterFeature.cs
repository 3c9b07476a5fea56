/*
 * Applies a full-screen underwater pass for the main camera when the camera is below this object's
 * height inside a trigger collider. OnEnable registers the component with Features at
 * BeforeRenderingPostProcessing, passing itself as the trigger, and OnDisable removes it.
 * OnCheckTrigger decides whether the pass applies, and Execute blits the current color target
 * through the material, with the water height taken from this transform's y.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    [ExecuteInEditMode]
    public class SrpUnderWaterFeature : MonoBehaviour, IFeature, IExecute, IFeatureTrigger
    {
        public Material material;
        public Collider triggerCollider;

        /// <summary>
        /// Property ID resolved once per instance; OnEnable and Execute both write the water height
        /// through it.
        /// </summary>
        int waterID = Shader.PropertyToID("_UnderWaterHeight");

        public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
            if (material == null)
            {
                return;
            }
            // The source is fetched first; the target returned by NextIntermediateColorRT is the
            // blit destination.
            var colorRT = RenderTarget.Instance.GetIntermediateColorRT();
            var nextColorRT = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStoreClearAll);
            var cmd = CommandBufferPool.Get("Under Water2");

            material.SetFloat(waterID, transform.position.y);
            cmd.Blit(colorRT, nextColorRT, material, 0);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
        
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return AttributeFlag.UpdataBackgroundTexture | AttributeFlag.UpdataFog;
        }

        

        public bool OnCheckTrigger(PipelineContext pipelineContext)
        {
            if (null == triggerCollider)
            {
                return false;
            }
            var cameraPos = pipelineContext.camera.transform.position;
            // The ray starts 1000 units above the camera and points down with a 10000 reach, so it
            // hits when the camera is within the collider's horizontal extent and the collider
            // lies in that span; the camera must also be below this object's y.
            Ray ray = new Ray(cameraPos + 1000 * Vector3.up, Vector3.down);
            RaycastHit hit;
            if (triggerCollider.Raycast(ray,out hit, 10000f))
            {
                if(cameraPos.y < transform.position.y)
                {
                    return true;
                }
            }  
            return false;  
        }

        void OnEnable()
        {
            Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.BeforeRenderingPostProcessing, true, this, false);
            if (material != null)
            {
                material.SetFloat(waterID, transform.position.y);
            }
        }
        void OnDisable()
        {
            Features.Instance.RemoveFeature(this);
        }
        
    }
}
