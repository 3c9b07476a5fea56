/*
 * Marks an AssetID field with the type of asset it must point at, e.g. an effect prefab that
 * carries an EffectControl.
 */
using System;

namespace Nirvana
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AssetTypeAttribute : Attribute
    {
        public AssetTypeAttribute(Type assetType)
        {
            AssetType = assetType;
        }

        public Type AssetType { get; }
    }
}
