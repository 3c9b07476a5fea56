/*
 * Serializable attach point node record: indexes, name, path and an extra flag.
 */
using System;

namespace GPUSkin
{
    [Serializable]
    public class AttachPointNodeInfo
    {
        public int[] indexs;
        public string name;
        public string path;
        public bool isExAttachPoint;
    }
}
