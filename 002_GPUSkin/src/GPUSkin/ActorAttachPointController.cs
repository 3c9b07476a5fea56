/*
 * Forwards reference counting to every attach-point layer controller. IncRef and DecRef pass the
 * call to each entry of layerControllers, and both do nothing when the array is null. The player
 * reads attachPointIndexs to build its attach-point transforms.
 */
using System;
using SrpEngine.WebGL;
using UnityEngine;

namespace GPUSkin
{
    [Serializable]
    public class ActorAttachPointController : ScriptableObject
    {
        public int defaultNameHash;
        public ActorAttachPointLayerController[] layerControllers;
        public int[] attachPointIndexs;

        public void IncRef()
        {
            if (layerControllers == null)
            {
                return;
            }

            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].IncRef();
            }
        }

        public void DecRef()
        {
            if (layerControllers == null)
            {
                return;
            }

            for (int i = 0; i < layerControllers.Length; i++)
            {
                layerControllers[i].DecRef();
            }
        }
        
    }
}
