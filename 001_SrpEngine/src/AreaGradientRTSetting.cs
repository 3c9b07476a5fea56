/*
 * Drives the area gradient on the main camera. After transparents it copies the current
 * intermediate color into a render texture that is kept across frames and publishes it globally as
 * _BlendAreaRT. It also hands its material and progress to AreaGradientBlendSetting, which blends
 * on the UI scene camera. Update advances prog from 0 to 1 over playTime seconds unless
 * disableAuto is set. OnEnable allocates the texture and registers with Features; OnDisable
 * unregisters and releases it.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine {
    [ExecuteInEditMode]
    public class AreaGradientRTSetting : MonoBehaviour, IFeature, IExecute, IFeatureTrigger {
        int blendAreaRTID = Shader.PropertyToID("_BlendAreaRT");
        int progID = Shader.PropertyToID("_AreaBlendProg");
        public Material material;


        [Header("渐变时间")]
        public float playTime = 3f;

        [Header("进度")]
        [Range(0f, 1f)]
        public float prog = 0f;

        [Header("关闭自动渐变")]
        public bool disableAuto = false;

        [HideInInspector]
        public bool featureEnable = false;

        private AreaGradientBlendSetting areaGradientBlendSetting;
        private RenderTexture rt;
        private RenderTargetIdentifier rtID;

        private float passTime;

        public void Execute(PassEvent evt, PipelineContext pipelineContext) {
            // areaGradientBlendSetting is non-null here, because OnCheckTrigger, which Features
            // consults before Execute, returns false while it is missing.
            areaGradientBlendSetting.SetBlend(material, prog);

            RenderTexture tmpRtID = RenderTarget.Instance.GetIntermediateColorRT();

            CommandBuffer cmd = CommandBufferPool.Get("Area Gradient Tmp RT");
            // Keeps a copy of the current color in rt and exposes it to shaders that read
            // _BlendAreaRT.
            cmd.Blit(tmpRtID, rt); 
            cmd.SetGlobalTexture(blendAreaRTID, rt);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            RenderTarget.Instance.RevertRenderTarget(pipelineContext);

        }
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext) { }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext) {
            return AttributeFlag.GetIntermediateFormat | AttributeFlag.Intermediate;
        }

        public bool OnCheckTrigger(PipelineContext pipelineContext) {
            // Stays false until Update has found the partner component, so Execute is skipped
            // until then.
            featureEnable = null != areaGradientBlendSetting;
            return featureEnable ;
        }

        private void Update() {
            if (null == areaGradientBlendSetting) {
                areaGradientBlendSetting = GetComponent<AreaGradientBlendSetting>();
            }
            if (null == areaGradientBlendSetting) {
                // This message is logged every frame while the partner is missing, and prog does
                // not advance.
                Debug.LogError("请挂载AreaGradientBlendSetting");
                return;
            }

            if (!disableAuto) {
                // For example, with playTime 3, after 1.5 s passTime is 1.5 and prog is 0.5. With
                // disableAuto set, the inspector value of prog is kept but is still capped at 1.
                passTime += Time.deltaTime;
                prog = passTime / playTime;
            }
            // Only the upper bound is clamped; a negative value entered by hand passes through.
            prog = prog > 1f ? 1f : prog;
        }

        private void OnEnable() {
            passTime = 0f;
            // Guards the division in Update against a zero or negative duration.
            if (playTime <= 0f) {
                playTime = 0.1f;
            }
            if (null == rt) {
                // Allocated once per enable and reused every frame as a full-size ARGB32 texture.
                rt = RenderTextures.GetTemporary(RtDimensionSize.Full, 0, RenderTextureFormat.ARGB32);
                rt.name = "BlendAreaRT";
                rtID = new RenderTargetIdentifier(rt);
            }

            Features.Instance.AddFeature(this, CameraTagFlag.MainCamera, PassEvent.AfterRenderingTransparents, true,       this);
            // Each enable restarts the gradient from 0.
            prog = 0f;
        }

        private void OnDisable() {
            Features.Instance.RemoveFeature(this);

            if (null != rt) {
                // Nulling the field makes the next OnEnable allocate a fresh texture.
                RenderTextures.ReleaseTemporary(rt);
                rt = null;
            }
        }
    }
}
