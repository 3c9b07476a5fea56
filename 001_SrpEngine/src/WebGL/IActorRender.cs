/*
 * Contract for an actor's rendering in browser builds. It takes int mesh and material LOD levels,
 * returns its attachments through out parameters, and exposes its object, renderers and bound
 * extents.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    public interface IActorRender
    {
        void SetUseMeshLODLevel(int meshLodLevel);
        void SetUseMaterialLODLevel(int materialLodLevel);
        void GetAttach(out MeshAttach meshAttach, out MaterialAttach materialAttach);
        GameObject GetGameObject();
        SkinnedMeshRenderer[] GetSkinnedMeshRenderers();
        Renderer[] GetRenderers();
        Vector3 GetBoundExtents();
    }

}
