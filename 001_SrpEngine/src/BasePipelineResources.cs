/*
 * Base asset for pipeline resources: every default material and shader getter returns null and the
 * rendering-layer name hook does nothing, so a subclass overrides only what it supplies.
 */
using UnityEngine;

namespace SrpEngine
{
    public class BasePipelineResources : ScriptableObject
    {
        public virtual Material defaultMaterial { get { return null; } }
        public virtual Material defaultParticleMaterial { get { return null; } }
        public virtual Material defaultTerrainMaterial { get { return null; } }
        public virtual Material defaultUIMaterial { get { return null; } }
        public virtual Shader defaultShader { get { return null; } }
        public virtual Shader terrainDetailGrassShader { get { return null; } }
        public virtual void GetRenderingLayerMaskNames(string[] names) { }


    }
}
