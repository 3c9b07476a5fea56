/*
 * Contract for scene optimisation. It reports a driver position and bundle name and takes a center
 * transform.
 */
using System;
using UnityEngine;
namespace SrpEngine.WebGL
{
    public interface ISceneOptimize
    {
        Vector3 GetSceneDriverPos();
        string GetUnitySceneBundleName();

        void SetCenterPoint(Transform centerPoint);

        //加载某场景所有资源，加载完成后返回回调
        void StartLoadUnityAssets(string unitySceneBundleName, Action<bool> loadAllAssetsComplete);
    }
}
