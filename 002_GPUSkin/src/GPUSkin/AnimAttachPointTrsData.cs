/*
 * Holds the per-frame local transforms of one attach point and returns the one for an elapsed
 * time. If isStop is set it returns stopData. Otherwise it picks the frame at 30 per second,
 * wrapping when looping and clamping to the last frame.
 */
using UnityEngine;

namespace GPUSkin
{
    // key值必须是0开始
    [System.Serializable]
    public class AnimAttachPointTrsData
    {
        public bool isFrameRate60;
        // 是否是静态数据
        public bool isStop;
        public int[] indexs;
        public bool isLooping;
        // index
        public AttachPointData[] attachPointArray;
        public AttachPointData stopData;

        public AttachPointData GetLocalPosition(float passTime)
        {
            if(isStop)
            {
                return stopData;
            }
            if (attachPointArray == null || attachPointArray.Length == 0)
            {
                return default;
            }
            float fakePassTime = passTime;
            float fr60 = isFrameRate60 ? 0.5f : 1f;
            if (isLooping)
            {
                fakePassTime = fakePassTime % (attachPointArray.Length * GPUSkinUtil.ANIM_FRAME_TIME * fr60);
            }

            // At 30 fps, 0.5 s gives key 15. With isFrameRate60, fr60 is 0.5, so the same time
            // gives key 30.
            int key = (int)(fakePassTime * GPUSkinUtil.FRAME_COUNT_PER_SECOND / fr60);
            if(key >= attachPointArray.Length)
            {
                key = attachPointArray.Length - 1;
            }
            return attachPointArray[key];
        }
    }
}
