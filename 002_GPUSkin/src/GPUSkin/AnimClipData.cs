using System;
using UnityEngine;

namespace GPUSkin
{
    [Serializable]
    public class AnimClipData
    {
        public bool isFrameRate60;
        // 层级
        public int layer;
        public string stateName;
#if UNITY_EDITOR
        // 编辑器使用  
        public string animatorControllerPath;
#endif

        // 资源名
        public string abName;
        public string assetName;
        // 总帧长度
        public int frameLength;
        // 是否循环 
        public bool isLooping;

        public Vector2Int size;
        // 骨骼数量
        public int boneCount;
        public int nameHash;

        public string[] overrideClipNames;
        public AnimClipTransitionData[] transitionDatas;

        // 获取一致化动画长度，否则60帧和30帧结束的间隔有问题
        public float ConsistentAnimLength()
        {
            float fr60 = isFrameRate60 ? 0.5f : 1f;
            return frameLength * GPUSkinUtil.ANIM_FRAME_TIME * fr60;
        }

        // 动画帧数
        public int FrameLength
        {
            get
            {
                if (frameLength <= 1)
                {
                    return 1;
                }
                if (isFrameRate60)
                {
                    return frameLength / 2;
                }
                return frameLength;
            }
        }
    }
}
