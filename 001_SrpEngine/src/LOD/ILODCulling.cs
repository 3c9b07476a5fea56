/*
 * Contract for LOD culling: mark it dirty, cull with the pipeline context, and dispose it.
 */
using UnityEngine;

namespace SrpEngine.LOD
{
    public interface ILODCulling
    {
        void SetDirty();

        void Culling(PipelineContext pipelineContext);

        void Dispose();
    }
}
