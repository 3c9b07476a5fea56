/*
 * Contract for loading Unity objects from bundles, either synchronously or asynchronously, with
 * results delivered through a callback. Both loads return an int, StopLoad takes an int session,
 * and ReleaseObject hands an object back.
 */
using System;
using UnityEngine;

namespace SrpEngine.Modules
{
    public interface IAssetLoader
    {
        int LoadObject(string bundleName, string assetName, string subAssetName, Type type, Action<UnityEngine.Object> callBack);

        int LoadObjectAsync(string bundleName, string assetName, string subAssetName, Type type, Action<UnityEngine.Object> callBack);

        void ReleaseObject(UnityEngine.Object obj);

        void StopLoad(int session);
    }

    public enum AssetMaskFlag
    {
        None = 0,
        Default = 1 << 0, //生成
        /// <summary>
        /// 2 &lt;&lt; 0 equals 2, so the members are the single bits 1, 2, 4 and 8.
        /// </summary>
        UI = 2 << 0,
        Scene = 4 << 0,
        SoftParticle = 8 << 0,
    }
}
