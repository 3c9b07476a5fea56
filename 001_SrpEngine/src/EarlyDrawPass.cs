/*
 * At the camera render step, runs the BeforeEarlyDrawPass features and then pushes the camera's
 * color target. Depending on the camera's attribute flags, that target is the override
 * intermediate (when one exists), the regular intermediate or the camera's own target.
 * OnCameraRenderExecuteComplete pops it.
 */
namespace SrpEngine {
    public class EarlyDrawPass : IExecute {
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext) {
            if (ProcessStep.CamerRender == processStep) {
                Features.Instance.Execute(PassEvent.BeforeEarlyDrawPass, pipelineContext);
                if ((AttributeFlag.Intermediate & pipelineContext.camerasAttributeFlag) != 0) {
                    if ((AttributeFlag.OverrideIntermediate & pipelineContext.camerasAttributeFlag) != 0 && null != RenderTarget.Instance.GetOverrideIntermediate()) {
                        RenderTarget.Instance.PushOverrideIntermediate(pipelineContext);
                    } else {
                        RenderTarget.Instance.PushIntermediate(pipelineContext);
                    }
                } else {
                    RenderTarget.Instance.PushCamera(pipelineContext, pipelineContext.camera);
                }
                return;
            }
        }

        public void OnCameraRenderExecuteComplete(PipelineContext pipelineContext) {
            RenderTarget.Instance.Pop(pipelineContext, false);
        }
    }
}
