// Stand-in for Unity's SceneManager and Scene: only the members this project calls.
// A scene can be loaded when a loaded AssetBundle lists it as `name:Scene`. Single mode destroys the root
// objects not marked DontDestroyOnLoad; objects belong to the active scene (the start scene is unnamed).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    public partial struct Scene
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }
        public string name => SceneManager.s_scenes.TryGetValue(m_Handle, out var n) ? n : null;
        public bool isLoaded => SceneManager.s_scenes.ContainsKey(m_Handle);
        public bool IsValid() => m_Handle != 0 && isLoaded;
        /// <summary>
        /// Only the active scene returns root objects here, and any other scene gives an empty
        /// array; in Unity each loaded scene returns its own root objects.
        /// </summary>
        public GameObject[] GetRootGameObjects() =>
            SceneManager.s_active == m_Handle
                ? GameObject.s_all.Where(g => g && g.transform.parent == null && !g.m_dontDestroyOnLoad).ToArray()
                : new GameObject[0];
    }

    public static partial class SceneManager
    {
        internal static readonly Dictionary<int, string> s_scenes = new Dictionary<int, string> { [1] = "" };
        internal static int s_active = 1;
        static int s_next = 1;

        public static Scene GetActiveScene() => new Scene(s_active);
        public static Scene GetSceneByName(string name) => new Scene(s_scenes.FirstOrDefault(s => s.Value == name).Key);

        /// <summary>
        /// The scene loads at once in this stub, unlike Unity, where LoadScene finishes in the next
        /// frame; a Single load also drops every other scene entry right away.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!AssetBundle.s_loaded.Any(ab => ab.Lists(sceneName, "Scene")))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in new Scene(s_active).GetRootGameObjects()) Object.Destroy(go);
                s_scenes.Clear();
            }
            s_scenes[++s_next] = sceneName;
            if (mode == LoadSceneMode.Single) s_active = s_next;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options)
        {
            var handle = GetSceneByName(sceneName).m_Handle;
            if (handle == 0 || s_scenes.Count < 2) return null;
            if (s_active == handle) foreach (var go in new Scene(handle).GetRootGameObjects()) Object.Destroy(go);
            s_scenes.Remove(handle);
            if (s_active == handle) s_active = s_scenes.Keys.First();
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
