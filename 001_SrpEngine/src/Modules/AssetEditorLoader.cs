/*
 * Answers every load request at once on the calling thread: both load methods ask
 * LoadMeshEditorMode for a mesh, pass the result to the callback before returning, and report
 * session 0. The release, stop and loaded hooks do nothing.
 */
using System;
using UnityEngine;

namespace SrpEngine.Modules
{
    public class AssetEditorLoader : IAssetLoader
    {
        public int LoadObject(string bundleName, string assetName, string subAssetName, Type type, Action<UnityEngine.Object> callBack)
        {
            Mesh mesh = LoadMeshEditorMode(bundleName, assetName, subAssetName);
            callBack(mesh);
            return 0;
        }
        public int LoadObjectAsync(string bundleName, string assetName, string subAssetName, Type type, Action<UnityEngine.Object> callBack)
        {
            Mesh mesh = LoadMeshEditorMode(bundleName, assetName, subAssetName);
            callBack(mesh);
            return 0;
        }
        public void OnObjectLoaded(int session, UnityEngine.Object obj) { }
        public void ReleaseBundle(string bundleName) 
        {
        }
        public void ReleaseObject(UnityEngine.Object obj) { }
        public void StopLoad(int session) { }

        /// <summary>
        /// Returns null for any bundle, asset and sub-asset name, so load callbacks receive null.
        /// </summary>
        Mesh LoadMeshEditorMode(string bundleName, string assetName, string subAssetName)
        {
            return null;
        }

    }
}
