/*
 * Offers static entry points that forward scene settings and load requests to the SceneOptimize
 * component of the current scene. GetSceneOptimizer finds it from the active object "Main/Models",
 * on that object or an ancestor, and keeps it in a static field so later calls skip the search.
 * Most forwarders return silently when no optimizer is found. StartLoadUnityMeshs instead logs an
 * error and still reports completion with true, and it also reports true when not running from
 * asset bundles. UnloadSceneAsync goes straight to SceneManager without the optimizer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SrpEngine;

/// <summary>
/// 这个类主要是为了解耦
/// 资源检查节点不关心处理细节，因为后面可能会修改场景优化的逻辑，比如增加什么树的优化之类
/// 所以，拆出来的节点只要调用这里的接口。
/// </summary>
public class SceneOptimizeMgr
{
    /// <summary>
    /// 场景优化
    /// </summary>
    static SceneOptimize sceneOptimize;

    private static bool isEnableGPuInstancing = true;

    /// <summary>
    /// 获取场景优化器
    /// </summary>
    /// <returns></returns>
    static SceneOptimize GetSceneOptimizer()
    {
        // A cached optimizer is returned as is, without checking that Main/Models still exists.
        if (null != sceneOptimize)
        {
            return sceneOptimize;
        }

        // GameObject.Find only returns active objects, so an inactive Models node means no
        // optimizer is found.
        GameObject go = GameObject.Find("Main/Models");
        if (null == go)
        {
            //找不到 Main/Models
            return null;
        }

        // Searches Models itself and then its parents, so the component may sit on Main.
        sceneOptimize = go.transform.GetComponentInParent<SceneOptimize>();
        // A failed lookup leaves the cache null, so the next call searches again.
        if (null == sceneOptimize)
        {
            return null;
        }

        return sceneOptimize;
    }

    /// <summary>
    /// 设置中心点，一般是跟随主角，用于计算线性雾
    /// </summary>
    /// <param name="centerPoint"></param>
    public static void SetCenterPoint(Transform centerPoint)
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null == sceneOptimize)
        {
            return;
        }
        sceneOptimize.SetCenterPoint(centerPoint);
    }

    /// <summary>
    /// 调整被裁减对象的裁减距离的系数
    /// </summary>
    /// <param name="factor"></param>
    public static void SetCullDistanceFactor(float factor)
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null == sceneOptimize)
        {
            return;
        }
        sceneOptimize.SetCullingDistanceFactor(factor);
    }

    /// <summary>
    /// 设置是否开启裁减功能
    /// </summary>
    /// <param name="enable"></param>
    public static void SetCullEnable(bool enable, bool immediately = false)
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null == sceneOptimize)
        {
            return;
        }
        sceneOptimize.SetCullEnable(enable, immediately);
    }

    /// <summary>
    /// 异步删除某个场景
    /// </summary>
    /// <param name="sceneName"></param>
    public static void UnloadSceneAsync(string sceneName)
    {
        // UnloadAllEmbeddedSceneObjects also unloads objects embedded in the scene rather than
        // leaving them loaded.
        SceneManager.UnloadSceneAsync(sceneName, UnloadSceneOptions.UnloadAllEmbeddedSceneObjects);
    }

    /// <summary>
    /// 确保销毁scene相关的资源, 防止内存泄露
    /// 注!! 调用DestorySceneData 之前要确保保Scene对象不再使用
    /// </summary>
    public static void DestorySceneData()
    {
        var sceneOptimize = GetSceneOptimizer();
        if (null != sceneOptimize)
        {
            sceneOptimize.DestroySceneData();
        }
    }

    /// <summary>
    /// 加载场景里的资源
    /// </summary>
    /// <param name="unitySceneBundleName"></param>
    /// <param name="loadAssetComplete"></param>
    public static void StartLoadUnityMeshs(string unitySceneBundleName, System.Action<bool> loadAssetComplete)
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null == sceneOptimize)
        {
            Debug.LogErrorFormat("[SceneOptimizeMgr] StartLoadUnityMeshs Fail, 未找到SceneOptimize  {0}", unitySceneBundleName);
            // Completion is still signalled, with true, so a caller waiting on the callback can
            // continue even though nothing was loaded.
            loadAssetComplete(true);
            return;
        }

        // Outside asset bundle mode there is nothing to fetch, so success is reported at once.
        if (!SystemInfos.GetIsAssetBundle())
        {
            loadAssetComplete(true);
            return;
        }

        // The optimizer's result is passed through unchanged, so a failed load reaches the caller
        // as false.
        sceneOptimize.StartLoadUnityAssets(unitySceneBundleName, (bool isSucc) =>
        {
            loadAssetComplete(isSucc);
        });
    }

    /// <summary>
    /// 设置半径内草林
    /// </summary>
    /// <param name="grassDistance"></param>
    /// <param name="treeDistance"></param>
    public static void SetGrassTreeDistance(float grassDistance, float treeDistance)
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null != sceneOptimize)
        {
            sceneOptimize.SetGrassTreeDistance(grassDistance, treeDistance);
        }
    }

    /// <summary>
    /// 渲染管线的渲染帧开始
    /// </summary>
    [LuaInterface.NoToLua]
    public static void OnPipelineMonitorRenderBegin()
    {
        SceneOptimize sceneOptimize = GetSceneOptimizer();
        if (null != sceneOptimize)
        {
            sceneOptimize.OnPipelineMonitorRenderBegin();
        }
    }
}
