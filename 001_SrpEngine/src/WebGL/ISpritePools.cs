/*
 * Contract for pooled sprites keyed by bundle and asset name: get or load one with atlas type,
 * priority and retry choice, release it, or cancel its load.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
    public interface ISpritePools
    {
        Sprite TryGetOrLoadSprite(string bundleName, string assetName, WebGLAliasAtlas.AliasAtlasType aliasAtlasType, WebGLLoadUtility.LoadPriority loadPriority, bool isRetryDownloadAgain);

        void ReleaseSprite(string bundleName, string assetName);

        void TryCancleLoadAsset(string bundleName, string assetName);
    }
}
