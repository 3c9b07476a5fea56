/*
 * Contract for a terrain pass that culls using the pipeline context.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    public interface ITerrainCullingPass
    {
        void Culling(PipelineContext pipelineContext);
    }
}
