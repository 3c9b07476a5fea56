/*
 * Marker component that keeps a layer path string, with a static lookup that finds the GameObject
 * whose proxy carries a given path in the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SrpEngine.Terrain
{
    /// <summary>
    /// Layer的壳子，保存原始的Layer值
    /// </summary>
    public class TerrainLayerObjectProxy : MonoBehaviour
    {
        public string orignalLayerPath;
        public static GameObject SearchLayerObject(string layerPath)
        {

            var activeScene = SceneManager.GetActiveScene();
            if (!activeScene.isLoaded || !activeScene.IsValid())
            {
                return null;
            }

            //搜索在编辑器打开场景
            var scene = SceneManager.GetActiveScene();
            var rootObjects = scene.GetRootGameObjects();
            foreach (var rootObject in rootObjects)
            {
                // GetComponentsInChildren without arguments skips inactive objects, and the search
                // returns the first exact match in root order, or null when the scene is not
                // loaded or nothing matches.
                var TerrainLayerObjectProxies = rootObject.gameObject.GetComponentsInChildren<TerrainLayerObjectProxy>();
                for (int i = 0; i < TerrainLayerObjectProxies.Length; i++)
                {
                    if (TerrainLayerObjectProxies[i].orignalLayerPath == layerPath)
                    {
                        return TerrainLayerObjectProxies[i].gameObject;
                    }
                }
            }
            return null;
        }
    }
}
