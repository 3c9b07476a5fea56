/*
 * Contract for a terrain draw pass. Prepare, PreDraw, Draw and Release take the pipeline context;
 * SetDirty and Dispose take nothing.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    public interface ITerrainDrawPass
    {
        void SetDirty();
        void Prepare(PipelineContext pipelineContext);
        void PreDraw(PipelineContext pipelineContext);
        void Draw(PipelineContext pipelineContext);
        void Release(PipelineContext pipelineContext);
        void Dispose();
    }
}
