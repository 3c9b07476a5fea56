/*
 * Declares an empty culling class that has no members or behaviour.
 */
using UnityEngine.Rendering;

namespace SrpEngine.Culling
{
    public class CullingCore
    {
    }
}
