/*
 * Holds one HizGenerator behind a lazily created singleton and forwards calls to it.
 * TryGenerateHizMap asks the generator to build its mipmap, GetAttributeFlag reports the
 * generator's flag, and Execute releases the mipmap when the pipeline is disposed.
 */
using UnityEngine.Rendering;
using UnityEngine;

namespace SrpEngine.Culling
{
    // 主要获取hiz并搜集hiz shaderkeyword
    public class Cullings : IExecute
    {
        private static Cullings impl = null;
        HizGenerator hizGenerator;
        public static Cullings Instance
        {
            get
            {
                if (impl == null)
                {
                    impl = new Cullings();
                }
                return impl;
            }
        }
        public Cullings()
        {
            // Every construction replaces the shared instance, so after an explicit new Cullings()
            // that object is what Instance returns.
            impl = this;
            hizGenerator = new HizGenerator();
        }

        public void TryGenerateHizMap(PipelineContext pipelineContext)
        {
            hizGenerator.TryGenHizMipmap(pipelineContext);
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return hizGenerator.GetAttributeFlag(pipelineContext);
        }
        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
            // All process steps other than PipelineDispose are ignored.
            if (ProcessStep.PipelineDispose == processStep)
            {
                hizGenerator.ReleaseHizMipmap();
            }
        }
    }
}
