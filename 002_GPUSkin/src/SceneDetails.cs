/*
 * On Awake, if detailScene is set, it looks up a scene named after the asset's file name. It logs
 * whether that scene is valid and loaded. It does not load anything itself.
 */
using System.IO;
using Nirvana;
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class SceneDetails : MonoBehaviour
{
    [SerializeField]
    private AssetID detailScene;
    
    private void Awake()
    {
        LoadScene(detailScene);
    }

    private void LoadScene(AssetID asset)
    {
        if (!asset.IsEmpty)
        {
            IsLoaded(asset);
        }
    }
    
    private bool IsLoaded(AssetID asset)
    {
        // GetFileNameWithoutExtension drops both folder and extension, so the lookup uses the bare
        // scene name.
        var scene = SceneManager.GetSceneByName(Path.GetFileNameWithoutExtension(detailScene.AssetName));
        Debug.Log(scene.IsValid() + ", " + scene.isLoaded);
        return scene.IsValid();
    }
}
