using UnityEngine;

namespace SrpEngine.Terrain
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class TerrainTextureUtility
    {
    }

}
