/*
 * Observer contract that culling calls with an active flag and an int; it returns an int.
 */
using UnityEngine;
namespace SrpEngine.Modules
{
    public interface IBoundsCullingObserver
    {
        int OnCullingInvoke(bool active, int param);

        bool IsActive();
    }
}
