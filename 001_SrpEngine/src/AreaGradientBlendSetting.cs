/*
 * Blends the UI scene camera's image after transparents, using a material and progress value that
 * the sibling AreaGradientRTSetting supplies through SetBlend. Execute reads the current
 * intermediate color target and blits it through pass 0 of that material into the next
 * intermediate target. It then restores the render target. OnCheckTrigger lets the pass run only
 * while the sibling component exists, is enabled and has set its featureEnable flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine {
    [ExecuteInEditMode]
    public class AreaGradientBlendSetting : MonoBehaviour, IFeature, IExecute, IFeatureTrigger {
        private Material material;
        private int progID = Shader.PropertyToID("_AreaBlendProg");
        private float prog;
        private AreaGradientRTSetting areaGradientRTSetting;
        /// <summary>
        /// Called from AreaGradientRTSetting.Execute. The values are only stored here; the blend
        /// uses whichever material and progress were set last.
        /// </summary>
        public void SetBlend(Material material, float prog) {
            this.prog = prog;
            this.material = material;
        }
        public void Execute(PassEvent evt, PipelineContext pipelineContext) {
            // Nothing is drawn until SetBlend has supplied a material at least once.
            if (null == material) {
                return;
            }
            RenderTexture srcColorRt = RenderTarget.Instance.GetIntermediateColorRT();
            RenderTexture dstColorRt = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext,
                RenderBufferAction.ColorOnlyStoreClearAll);
            CommandBuffer cmd = CommandBufferPool.Get("Area Blend");
            material.SetFloat(progID, prog);
            cmd.Blit(srcColorRt, dstColorRt, material, 0);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext) { }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext) {
            // The Intermediate bit is what EarlyDrawPass checks before pushing an intermediate
            // target, and Execute reads from that target.
            return AttributeFlag.GetIntermediateFormat | AttributeFlag.Intermediate;
        }

        public bool OnCheckTrigger(PipelineContext pipelineContext) {
            // The sibling is looked up lazily, and the lookup is retried on each check while it is
            // missing.
            if (null == areaGradientRTSetting) {
                areaGradientRTSetting = GetComponent<AreaGradientRTSetting>();
            }
            // featureEnable is only set by AreaGradientRTSetting.OnCheckTrigger, so the blend is
            // gated on that component having found this one.
            if (null == areaGradientRTSetting || !areaGradientRTSetting.featureEnable) {
                return false;
            }
            return areaGradientRTSetting.enabled;
        }

        private void OnEnable() {
            // Passing itself as the trigger makes Features call OnCheckTrigger before Execute.
            Features.Instance.AddFeature(this, CameraTagFlag.UISceneCamera, PassEvent.AfterRenderingTransparents, true, this);
        }

        private void OnDisable() {
            Features.Instance.RemoveFeature(this);
        }
    }
}
