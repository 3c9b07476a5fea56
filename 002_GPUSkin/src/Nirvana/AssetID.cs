/*
 * Names one asset: the bundle it lives in and the asset name inside that bundle. An ID with no
 * asset name is empty.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    [Serializable]
    public struct AssetID
    {
        [SerializeField] private string bundleName;
        [SerializeField] private string assetName;

        public AssetID(string bundleName, string assetName)
        {
            this.bundleName = bundleName;
            this.assetName = assetName;
        }

        public string BundleName => bundleName;
        public string AssetName => assetName;
        public bool IsEmpty => string.IsNullOrEmpty(assetName);

        public override string ToString() => bundleName + ":" + assetName;
    }
}
