/*
 * Render feature asset that runs one material pass as a full-screen blit. It either copies the
 * active color target into a named temporary RT, or transforms the current intermediate color RT
 * into the next one. TryUpdateData rebuilds the pass index and RT handle lazily when the asset is
 * dirty, and Execute dispatches on renderType.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
    /// <summary>
    ///  自定义渲染物体
    /// </summary>
    [CreateAssetMenu(menuName = "SrpEngine/Features/ScriptableRenderFeature")]
    public class ScriptableRenderFeature : BaseScriptableRender
    {
        public enum RenderType
        {
            GenerateRT,
            ProcessIRT,
        };

        [Tooltip("渲染的类型，GenerateRT：此类型用于生成后续Feature使用的RT. 流程：将IRT作为输入->执行Shader->输出到目标RT\n ProcessIRT: 用于处理中间纹理, 不需要用到RT, 流程：将IRT1作为输入->执行Shader->将IRT2")]
        public RenderType renderType;

        [Tooltip("渲染时用到的材质球")]
        public Material material;

        [Tooltip("渲染时使用的Pass")]
        public string passName = ShaderPassName.Forward;

        [Tooltip("渲染时命令名字，只供FrameDebuger里查看用")]
        public string cmdName = nameof(ScriptableRenderFeature);

        [Tooltip("提供RenderTexture名字，可供后续Feature使用")]
        public string renderTextureName = "ScriptableRenderFeatureRT";
        
        [Tooltip("RT尺寸，越小越好，对性能影响大")]
        public RtDimensionSize rtDimensionSize = RtDimensionSize.Full;
        
        [Tooltip("RT格式，位数越小越好，对性能影响大")]
        public ColorRtForamt colorRtForamt = ColorRtForamt.RGB565;

        private RenderTargetHandle rtHandle;
        private int passIndex;
        
        /// <summary>
        /// Always adds Intermediate to the base flags, whichever renderType is selected.
        /// </summary>
        public override AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return base.GetAttributeFlag(pipelineContext) | AttributeFlag.Intermediate;
        }

        /// <summary>
        /// The dirty flag is cleared only once a material exists, so assigning a material later
        /// still triggers a rebuild. FindPass returns -1 when passName is absent, and that index
        /// reaches Blit unchanged.
        /// </summary>
        public void TryUpdateData()
        {
            if (!isDirty) 
                return;

            if (null == material) 
                return;

            isDirty = false;

            rtHandle = new RenderTargetHandle();
            rtHandle.Init(renderTextureName);

            passIndex = material.FindPass(passName);
        }

        public override void Execute(PassEvent evt, PipelineContext pipelineContext)
        {
            if(null == material)
                return;

            TryUpdateData();

            if(RenderType.GenerateRT == renderType)
            {
                RenderForGenerateRT(pipelineContext);
            }
            else if(RenderType.ProcessIRT == renderType)
            {
                RenderForProcessIRT(pipelineContext);
            }
        }

        /// <summary>
        /// The temporary RT is registered under renderTextureName, so later features can read it by
        /// that name. Blit switches the active target to its destination, hence the
        /// RevertRenderTarget call afterwards to restore the previous target.
        /// </summary>
        private void RenderForGenerateRT(PipelineContext pipelineContext)
        {
            CommandBuffer cmd = CommandBufferPool.Get(cmdName);

            var rtDesc = RenderTextures.GetColorRtDescriptor(pipelineContext, rtDimensionSize, false);
            
            cmd.GetTemporaryRT(rtHandle.id, rtDesc);

            var targetRT = rtHandle.Identifier();
            var srcRT = RenderTarget.Instance.GetActiveColorRT();
            cmd.Blit(srcRT, targetRT, material,  passIndex);

            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);

            RenderTarget.Instance.RevertRenderTarget(pipelineContext);
        }

        /// <summary>
        /// Reads the current intermediate RT and draws into the one returned by
        /// NextIntermediateColorRT, which is asked to store color only.
        /// </summary>
        private void RenderForProcessIRT(PipelineContext pipelineContext)
        {
            var srcRT = RenderTarget.Instance.GetIntermediateColorRT();
            var targetRT = RenderTarget.Instance.NextIntermediateColorRT(pipelineContext, RenderBufferAction.ColorOnlyStore);

            CommandBuffer cmd = CommandBufferPool.Get(cmdName);
            cmd.Blit(srcRT, targetRT, material, passIndex);
            pipelineContext.context.ExecuteCommandBuffer(cmd);
            CommandBufferPool.Release(cmd);
        }
    }
};
