/*
 * MonoBehaviour that sets up and drives a scene's culling, effect, skybox and lightmap subsystems
 * from its serialized arrays. Awake sets up all four only when the object is named Main; Update
 * then ticks them, and DestroySceneData tears them down once. Most public methods forward to the
 * culling models, some to the effects as well. StartLoadUnityAssets starts four asset loads and
 * counts their callbacks; when all have reported, it starts a second pass and reports overall
 * success.
 */
using System;
using DG.Tweening;
using Game;
using UnityEngine;
using UnityEngine.Rendering;
using SrpEngine;
using SrpEngine.WebGL;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class SceneOptimize : MonoBehaviour, ISceneOptimize
{
    public enum CameraCullingDisType
    {
        Cull30, //     : 30
        Cull50, //     : 50
        Cull70, //     : 70
        Cull90, //     : 90
        Cull120, //     : 120
        Cull150,
        Cull180,
        Cull220,
        Cull260,
        Cull300,
        CullNone,
        MAX,
    }
    /// <summary>
    /// cullingDisTypes, meshSizeTypes, meshIds and materialIds are passed unchanged to the culling
    /// models in Awake.
    /// </summary>
    public CameraCullingDisType[] cullingDisTypes;

    public int[] meshSizeTypes;
    public int[] meshIds;

    // 场景物体材质贴图：只有一个材质asset的，例如家具
    public int[] materialIds;
    // 天空盒
    [Serializable]
    public class SkyboxData
    {
        public BackgroundDome backgroundDome;
        public int meshGuidStrId;
        public int textureGuidStrId;
        public int textureGuidStrIdLod;
    }
    
    public SkyboxData skyboxData;
    // 光照贴图：数量在bundle的manifest中
    public int[] lightmapGuidStrIds;
    public int[] lightmapGuidStrIdsLod;
    public int[] shadowMaskGuidStrIds;
    public int[] shadowMaskGuidStrIdsLod;

    // Effect，特效
    public CameraCullingDisType[] effectCullingDisTypes;

    private SceneCullingModels cullingModels = new SceneCullingModels();
    private SceneCullingEffects cullingEffects = new SceneCullingEffects();
    private SceneSkybox sceneSkybox = new SceneSkybox();
    private SceneLightmap sceneLightmap = new SceneLightmap();

    public VolumeProfile volumeProfile;
    public Vector3 shadowLightRotation;
    public Vector3 sceneDriverPos;

    private bool isInitialized;
    private void Awake()
    {
        // Any other name leaves isInitialized false, so Update and DestroySceneData do nothing for
        // this object.
        if(gameObject.name != "Main")
        {
            Debug.LogError("请将SceneOptimize脚本挂在Main节点上，当前节点名称：" + gameObject.name);
            return;
        }
        isInitialized = true;

        MaterialAttach materialAttach = GetComponent<MaterialAttach>();
        if(null != materialAttach)
        {
            materialAttach.CreateSharedMaterials();
        }
        cullingModels.Initialize(gameObject, cullingDisTypes, meshSizeTypes, meshIds, materialIds);
        cullingEffects.Initialize(effectCullingDisTypes);
        sceneSkybox.Initialize(skyboxData);

        sceneLightmap.Initialize(lightmapGuidStrIds, lightmapGuidStrIdsLod, shadowMaskGuidStrIds, shadowMaskGuidStrIdsLod);
    }
    private void OnDestroy()
    {
        DestroySceneData();
        MaterialAttach materialAttach = GetComponent<MaterialAttach>();
        if(null != materialAttach)
        {
            materialAttach.ReleaseMaterials();
        }
    }
    /// <summary>
    /// Guarded by isInitialized, so the subsystems are destroyed at most once, whether this is
    /// called directly or from OnDestroy.
    /// </summary>
    public void DestroySceneData()
    {
        if(!isInitialized)
        {
            return;
        }
        isInitialized = false;

        cullingModels.OnDestroy();
        cullingEffects.OnDestroy();
        sceneSkybox.OnDestroy();
        sceneLightmap.OnDestroy();
    }

    public void SetGrassTreeDistance(float grassDistance, float treeDistance)
    {
        cullingModels.SetGrassTreeDistance(grassDistance, treeDistance);
    }
    private void Update()
    {
        if(!isInitialized)
        {
            return;
        }
        TrySetVolumeProfile();
        cullingModels.Update();
        cullingEffects.Update();
        sceneSkybox.Update();
        sceneLightmap.Update();
    }
    
    /// <summary>
    /// The culling models' asset loader is advanced from this render hook, apart from Update.
    /// </summary>
    public void OnPipelineMonitorRenderBegin()
    {
        cullingModels.UpdateAssetLoader();
    }

    private void TrySetVolumeProfile()
    {
        // Checked every Update until a main camera exists; the flag then stops any further
        // assignment.
        if(null != volumeProfile && null != Cameras.mainCamera && isNeedSetVolumeProfile)
        {
            Cameras.mainCamera.GetOrAddComponent<Volume>().profile = volumeProfile;
            isNeedSetVolumeProfile = false;
        }
    }
    public void GetAllEffects(List<Game.GameObjectAttach> effectList)
    {
        cullingEffects.GetAllEffects(effectList);
    }
    public CameraCullingDisType CalcCullEffectInEditor(GameObject gameObject, float size)
    {
        return cullingEffects.CalcCullDistanceInEditor(gameObject, size);
    }

    public void GetAllObjects(List<SceneCullingModels.CullingItem> cullingList)
    {
        cullingModels.GetAllObjects(cullingList);
    }

    public bool CalcIsRenererValid(Renderer renderer)
    {
        return cullingModels.CalcIsRenererValid(renderer);
    }
    public void GetCullingMeshFilters(List<MeshFilter> meshFilters)
    {
        cullingModels.GetCullingMeshFilters(meshFilters);
    }

    public Dictionary<CameraCullingDisType, List<Transform>> GetFilterCullingObjects()
    {
        return cullingModels.GetFilterCullingObjects();
    }

    /// <summary>
    /// The centre point goes to both models and effects, as does the distance factor below, while
    /// SetCullEnable reaches only the models.
    /// </summary>
    public void SetCenterPoint(Transform centerPoint)
    {
        cullingModels.SetCenterPoint(centerPoint);
        cullingEffects.SetCenterPoint(centerPoint);

        WebGLProfiles.OnSceneFocusTransformChange(centerPoint);
    }
    public void SetCullingDistanceFactor(float factor)
    {
        cullingModels.SetCullingDistanceFactor(factor);
        cullingEffects.SetCullingDistanceFactor(factor);
    }
    public void SetCullEnable(bool enable, bool immediately)
    {
        cullingModels.SetCullEnable(enable, immediately);
    }

    // 程序逻辑统一加载：
    // 场景需要Mesh、Material、Texture、skybox、lightmap
    private bool isNeedSetVolumeProfile = true;
    public Vector3 GetSceneDriverPos()
    {
        return sceneDriverPos;
    }
    private string unitySceneBundleName;
    public string GetUnitySceneBundleName()
    {
        return unitySceneBundleName;
    }
    public void StartLoadUnityAssets(string unitySceneBundleName, Action<bool> loadAllAssetsComplete)
    {
        this.unitySceneBundleName = unitySceneBundleName;
        isLoadAssetsError = false;
        // Four matches the four callbacks registered below; CheckWarming is not counted.
        waitLoadAssetsCount = 4;
        cullingModels.StartLoadMesh(unitySceneBundleName, (bool isSucc)=>
        {
            OnLoadUnityAssetsComlete(isSucc, loadAllAssetsComplete, "sceneMesh");
        });
        cullingModels.StartLoadMaterial(unitySceneBundleName, true, (bool isSucc)=>
        {
            OnLoadUnityAssetsComlete(isSucc, loadAllAssetsComplete, "sceneTexture");
        });
        cullingModels.StartCullingForLoad();
        sceneSkybox.LoadSkyboxAsset(unitySceneBundleName, true, (bool isSucc)=>
        {
            OnLoadUnityAssetsComlete(isSucc, loadAllAssetsComplete, "skybox");
        });
        sceneLightmap.LoadLightmaps(unitySceneBundleName, true, (bool isSucc)=>
        {
            OnLoadUnityAssetsComlete(isSucc, loadAllAssetsComplete, "lightmap");
        });

        cullingEffects.CheckWarming(unitySceneBundleName);
    }
    /// <summary>
    /// Once all four groups report, the non-urgent material, skybox and lightmap loads begin; the
    /// callback receives true when every group succeeded.
    /// </summary>
    private void OnLoadUnityAssetsComlete(bool isSucc, Action<bool> loadAllAssetsComplete, string assetTypeStr)
    {
        // Example: mesh, skybox and lightmap succeed but textures fail; the count falls from 4 to
        // 0, isLoadAssetsError is true and the callback gets false. The second pass, called with
        // false and no callback, runs either way.
        if(!isSucc)
        {
            isLoadAssetsError = true;
        }
        waitLoadAssetsCount--;

        if(waitLoadAssetsCount <= 0)
        {
            cullingModels.StartLoadMaterial(unitySceneBundleName, false, null);
            sceneSkybox.LoadSkyboxAsset(unitySceneBundleName, false, null);
            sceneLightmap.LoadLightmaps(unitySceneBundleName, false, null);

            loadAllAssetsComplete(!isLoadAssetsError);
        }
    }
    /// <summary>
    /// Reset in StartLoadUnityAssets and decremented once per reported group.
    /// </summary>
    private int waitLoadAssetsCount;
    private bool isLoadAssetsError;
}
