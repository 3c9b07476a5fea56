/*
 * Serializable attach-point data: one frame's local transform, and the asset bundle and asset that
 * hold an action's data, keyed by nameHash.
 */
using System;
using UnityEngine;

namespace GPUSkin
{
    // 挂点某一帧的局部变换
    [Serializable]
    public struct AttachPointData
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale;
    }

    // 某个动作的挂点数据所在的AB
    [Serializable]
    public class AttachPointABInfo
    {
        public int nameHash;
        public string abName;
        public string assetName;
    }
}
