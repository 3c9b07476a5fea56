/*
 * Holds the shared static cap on LOD levels that culling reads.
 */
namespace SrpEngine.LOD
{
    public class LODCore
    {
        public static int MaxLodLevel = 3;
    }
}
