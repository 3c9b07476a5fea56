/*
 * Builds a GameObject's hierarchy path by walking its parent transforms up to the root.
 */
using UnityEngine;

namespace SrpEngine.Terrain
{
    public class TerrainUtility
    {
        /// <summary>
        /// 获得全路径
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="splitter"></param>
        /// <returns></returns>
        public static string GetGameObjectPath(GameObject gameObject, string splitter = "/")
        {
            // A null GameObject yields an empty string.
            if (null == gameObject)
                return string.Empty;

            Transform transform = gameObject.transform;
            var path = transform.name;
            Transform parent = transform.parent;

            while (parent != null)
            {
                // Each parent is put in front of the path, so child C under B under root A gives
                // "A/B/C" with the default splitter.
                path = $"{parent.name}{splitter}{path}";
                parent = parent.parent;
            }

            return path;
        }
    }

}
