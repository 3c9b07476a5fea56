/*
 * Serializable record of one transition out of an animation state. GPUSkinLayerController matches
 * and follows it by destNameHash.
 */
using System;

namespace GPUSkin
{
    [Serializable]
    public class AnimClipTransitionData
    {
        public int destNameHash;
        public float destStateTime;
        public float duration;
        public float offset;
        public bool orderedInterruption;
        public float exitTime;
        public bool hasExitTime;
        public bool hasFixedDuration;
        public bool canTransitionToSelf;

        public bool hasComditions;
    }
}
