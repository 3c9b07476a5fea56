/*
 * Serializable export settings. Each directory entry lists per-file entries, each with an export
 * flag and a SkinQuality bone setting, and a directory can mark its files as sharing one bone
 * count. GPUSkinFileConfig is an empty ScriptableObject.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace GPUSkin
{
    [Serializable]
    public class ExportDirData
    {
        public string dirPath;
        public List<ExportFileData> exportFileDatas;
        [Header("该目录下相同骨骼数量")]
        public bool isCommon;

        [Header("此目录是否导出GPUSkin")]
        public bool isExport = true;
        [Header("骨骼数量")]
        public SkinQuality skinQuality = SkinQuality.Bone1;
    }

    [Serializable]
    public class ExportFileData
    {
        public string asserPath;
        public SkinQuality skinQuality;

        [Header("是否导出GPUSkin")]
        public bool isExport  = true;
    }

    [Serializable]
    public class GPUSkinFileConfig : ScriptableObject
    {
    }
}
