/*
 * Contract for terrain effects that record into a command buffer and report their kind, plus the
 * kinds of draw driving.
 */
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    public interface ITerrainEffect
    {
        void ApplyEffect(CommandBuffer cmd);
        TerrainEffectType GetTerrainEffectType();
    }

    public enum TerrainEffectType
    {
        Touch,
    }

    public enum TerrainDrawDrivenType
    {
        None,
        CPUDriven,
        GPUDriven,
    }
}
