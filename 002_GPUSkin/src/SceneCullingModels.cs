/*
 * Culls scene objects by distance from a center point, normally the main camera. Initialize walks
 * the direct children of Main/Models, Main/Waters and Main/Colliders. It gives each child, and
 * each of that child's renderers, a distance class taken in turn from a precomputed array. Update
 * then checks a slice of the list per call and decides whether each object is within its class's
 * range. It passes the result down to the object's renderers, which sets forced rendering off and
 * the layer. Visibility changes also start or cancel mesh and material loads once StartLoadMesh
 * and StartLoadMaterial have created the loaders.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SceneCullingModels
{
    [Serializable]
    public class CullingItem
    {
        /// <summary>
        /// One renderer under a culling item, with its own distance class and the position it is
        /// measured from; it is drawn only while both isActive and isMaterialCanRendering are true.
        /// </summary>
        [Serializable]
        public class CullingRenderItem
        {
            public SceneOptimize.CameraCullingDisType cullingDisType;
            public Renderer renderer;

            public bool isActive = true;
            /// <summary>
            /// Set at scan time to true only when the renderer has no shared material, so a
            /// renderer that has one stays hidden until SetIsMaterialCanRendering(true) is called.
            /// </summary>
            public bool isMaterialCanRendering;
            /// <summary>
            /// Position used for this renderer's own distance check; a SceneBatchRenderer's
            /// centerPosition replaces the transform position when one is present.
            /// </summary>
            public Vector3 postion;

            public void SetIsActive(bool isActive)
            {
                this.isActive = isActive;
                UpdateRenderVisibility();
            }

            public void SetIsMaterialCanRendering(bool isMaterialCanRendering)
            {
                this.isMaterialCanRendering = isMaterialCanRendering;
                UpdateRenderVisibility();
            }

            /// <summary>
            /// Applies the combined flag in two ways: forced rendering off under the SceneCulling
            /// reason, and a layer of Default when drawn or Invisible when not. Objects on the
            /// Walkable layer keep their layer, and the layer is written only when it differs from
            /// the target.
            /// </summary>
            private void UpdateRenderVisibility()
            {
                int oldLayer = renderer.gameObject.layer;
                bool isRendering = isActive && isMaterialCanRendering;
                SrpEngine.WebGL.RendererVisibles.SetForceRenderingOff(renderer, !isRendering, SrpEngine.WebGL.RendererVisibles.RenderingReason.SceneCulling);
                int invisibleLayer = isRendering ? GameLayers.Default : GameLayers.Invisible;
                if (oldLayer != GameLayers.Walkable && oldLayer != invisibleLayer)
                {
                    renderer.gameObject.layer = invisibleLayer;
                }
            }
        }

        public Transform transform;
        /// <summary>
        /// Distance class of the whole object, used as an index into cullingDistance.
        /// </summary>
        public SceneOptimize.CameraCullingDisType cullingDisType;
        public Vector3 postion;
        /// <summary>
        /// Starts as Unkonwn and is classified lazily from shader names in UpdateCull; only Grass
        /// and Tree items can have their range capped by SetGrassTreeDistance.
        /// </summary>
        public RenderType renderType;

        public List<CullingRenderItem> cullingRenderers = new List<CullingRenderItem>();

        /// <summary>
        /// Last visibility decided for the whole object; individual renderers may differ when their
        /// own class is tested separately.
        /// </summary>
        public bool isActive = true;
    };

    public enum RenderType
    {
        Unkonwn,
        Normal,
        Tree,
        Grass,
    }

    /// <summary>
    /// Precomputed distance classes consumed in scan order: one entry per object, followed by one
    /// per valid renderer under it.
    /// </summary>
    private SceneOptimize.CameraCullingDisType[] cullingDisTypes;
    public int[] meshSizeTypes;
    public int[] meshIds;
    public int[] materialIds;

    private List<CullingItem> cullingList = new List<CullingItem>();

    /// <summary>
    /// Cull range per distance class, indexed by the enum's integer value and scaled by
    /// cullingDistanceFactor; classes at or past the end of this table are treated as practically
    /// unlimited.
    /// </summary>
    private float[] cullingDistance = new float[] { 70,
                                               80,
                                               90,
                                               110,
                                               120,
                                               150,
                                               180,
                                               220,
                                               260,
                                               300,
    };

    /// <summary>
    /// Multiplies every table range: 0.5 turns the 120 entry into 60, giving a squared limit of
    /// 3600. A factor of 0 makes every in-table range zero, which counts as always visible.
    /// </summary>
    private float cullingDistanceFactor = 1;
    private bool isCullEnable = true;
    /// <summary>
    /// curCheckCullingLoop counts completed passes over the whole list, and lastCheckCullingLoop is
    /// the pass at which a recompute was last forced or done. While they differ by less than 2,
    /// passes run even if the center has not moved.
    /// </summary>
    private int lastCheckCullingLoop;
    private int curCheckCullingLoop;
    /// <summary>
    /// Start of the next slice UpdateCull checks; it wraps to 0 after the last item.
    /// </summary>
    private int curCheckCullingIndex;
    /// <summary>
    /// Far-off sentinel, so the first movement test does not match the real center.
    /// </summary>
    private Vector3 lastCenterPosition = new Vector3(-999999, -999999, 999999);

    private SceneMeshLoader sceneMeshLoader;
    private SceneMaterialLoader sceneMaterialLoader;
    private bool isInitialized = false;

    /// <summary>
    /// Negative means no override; a value of zero or more caps the range of Grass items, and
    /// treeDistance does the same for Tree items.
    /// </summary>
    private float grassDistance = -1;
    private float treeDistance = -1;

    #region Public Method
    /// <summary>
    /// Stores the configuration before scanning, because GetAllObjects reads cullingDisTypes
    /// through GetCullingDistance. Inactive objects and disabled renderers are skipped and consume
    /// no index, so a different active state in the hierarchy shifts every later class.
    /// </summary>
    public void Initialize(GameObject rootGo, SceneOptimize.CameraCullingDisType[] cullingDisTypes, int[] meshSizeTypes, int[] meshIds, int[] materialIds)
    {
        isInitialized = true;
        this.rootGo = rootGo;
        this.cullingDisTypes = cullingDisTypes;
        this.meshSizeTypes = meshSizeTypes;
        this.meshIds = meshIds;
        this.materialIds = materialIds;
        cullingList.Clear();
        GetAllObjects(cullingList);
        CheckCullingCountMatch();
    }

    /// <summary>
    /// Clears isInitialized first so Update stops, then shuts down both loaders. It then destroys
    /// each scanned object's GameObject and unregisters its renderers from RendererVisibles,
    /// leaving the list empty.
    /// </summary>
    public void OnDestroy()
    {
        isInitialized = false;
        if(sceneMeshLoader != null)
        {
            sceneMeshLoader.OnDestroy();
        }
        sceneMeshLoader = null;
        if (sceneMaterialLoader != null)
        {
            sceneMaterialLoader.OnDestroy(this);
        }
        sceneMaterialLoader = null;
        foreach (var item in cullingList)
        {
            if (null != item.transform)
            {
                GameObject.Destroy(item.transform.gameObject);
            }
            foreach(var renderer in item.cullingRenderers)
            {
                SrpEngine.WebGL.RendererVisibles.UnRegister(renderer.renderer);
            }
        }
        cullingList.Clear();
    }

    private GameObject rootGo;
    private Transform centerPoint;
    /// <summary>
    /// If no center is ever set, UpdateCull adopts Camera.main's transform.
    /// </summary>
    public void SetCenterPoint(Transform centerPoint)
    {
        this.centerPoint = centerPoint;
    }

    /// <summary>
    /// Resetting lastCheckCullingLoop makes the next two full passes run even when the center is
    /// still, so the new range reaches every item.
    /// </summary>
    public void SetCullingDistanceFactor(float factor)
    {
        cullingDistanceFactor = factor;
        lastCheckCullingLoop = curCheckCullingLoop;
    }

    /// <summary>
    /// Pass a negative value to remove either cap.
    /// </summary>
    public void SetGrassTreeDistance(float grassDistance, float treeDistance)
    {
        this.grassDistance = grassDistance;
        this.treeDistance = treeDistance;
    }
    #endregion

    #region Execute
    /// <summary>
    /// In asset bundle mode, culling waits until StartLoadMesh has created the mesh loader.
    /// Otherwise each call checks the next slice, starting at the current index.
    /// </summary>
    public void Update()
    {
        if (!isInitialized)
        {
            return;
        }
        if (!SrpEngine.SystemInfos.GetIsAssetBundle() || sceneMeshLoader != null)
        {
            UpdateCull(200);
        }
    }
    #endregion

    #region Kernel

    /// <summary>
    /// Pumps whichever loaders exist; neither exists before its Start method creates it.
    /// </summary>
    public void UpdateAssetLoader()
    {
        if (sceneMeshLoader != null)
        {
            sceneMeshLoader.Update();
        }
        if (sceneMaterialLoader != null)
        {
            sceneMaterialLoader.Update();
        }
    }

    /// <summary>
    /// Derives the mesh directory by replacing "_main" in the bundle name, so "town_main" becomes
    /// "town/scenemeshs". The loader is created only on the first call, and the callback receives
    /// false right away only when its initialisation fails.
    /// </summary>
    public void StartLoadMesh(string unitySceneBundleName, Action<bool> highPriorityMeshLoadComplete)
    {
        string meshDirectory = unitySceneBundleName.Replace("_main", "/scenemeshs");
        if (sceneMeshLoader == null)
        {
            sceneMeshLoader = new SceneMeshLoader();
            if (!sceneMeshLoader.InitializeMeshRenderers(this, meshDirectory, highPriorityMeshLoadComplete))
            {
                highPriorityMeshLoadComplete.Invoke(false);
                return;
            }
        }
    }

    /// <summary>
    /// The loader is created once, using the root's MaterialAttach. Every call, including a repeat
    /// with a different isUseLod, then starts a load that reports through loadCompleteCallback. A
    /// failed initialisation reports false and starts nothing.
    /// </summary>
    public void StartLoadMaterial(string unitySceneBundleName, bool isUseLod, Action<bool> loadCompleteCallback)
    {
        if (sceneMaterialLoader == null)
        {
            sceneMaterialLoader = new SceneMaterialLoader();
            var materialAttach = rootGo.GetComponent<SrpEngine.WebGL.MaterialAttach>();
            if (!sceneMaterialLoader.InitializeMeshRenderers(this, unitySceneBundleName, materialAttach))
            {
                loadCompleteCallback.Invoke(false);
                return;
            }
        }
        sceneMaterialLoader.StartLoadMaterial(unitySceneBundleName, isUseLod, loadCompleteCallback);
    }

    /// <summary>
    /// Marks every renderer inactive directly, bypassing SetRendererActive so no loads are
    /// cancelled; the following pass then sees a change for each visible renderer and requests its
    /// mesh and material. Resetting the loop counter forces that pass, 99999 covers the whole list
    /// in one call, and the loaders are pumped at once.
    /// </summary>
    public void StartCullingForLoad()
    {
        foreach (var item in cullingList)
        {
            foreach (var renderer in item.cullingRenderers)
            {
                renderer.SetIsActive(false);
            }
        }
        curCheckCullingIndex = 0;
        lastCheckCullingLoop = curCheckCullingLoop;
        UpdateCull(99999);
        UpdateAssetLoader();
        SrpEngine.RenderPipelineUtil.TryUseEditorShaderInEditorAbMode(rootGo);
    }

    /// <summary>
    /// Rescans the hierarchy into a separate list, with the index starting again at 0, and groups
    /// object transforms by distance class. Renderers are not included, and cullingList is left
    /// unchanged.
    /// </summary>
    public Dictionary<SceneOptimize.CameraCullingDisType, List<Transform>> GetFilterCullingObjects()
    {
        Dictionary<SceneOptimize.CameraCullingDisType, List<Transform>> filterList = new Dictionary<SceneOptimize.CameraCullingDisType, List<Transform>>();

        List<CullingItem> allCullingList = new List<CullingItem>();
        GetAllObjects(allCullingList);

        foreach (var cullingItem in allCullingList)
        {
            List<Transform> transformList;
            if (!filterList.TryGetValue(cullingItem.cullingDisType, out transformList))
            {
                transformList = new List<Transform>();
                filterList.Add(cullingItem.cullingDisType, transformList);
            }
            transformList.Add(cullingItem.transform);
        }

        return filterList;
    }

    /// <summary>
    /// Each item used one array entry for itself and one per renderer, so the sum must equal the
    /// array length; for example, 3 objects with 2 renderers each need 9 entries.
    /// </summary>
    private void CheckCullingCountMatch()
    {
        int objectCount = 0;
        foreach (var cullingItem in cullingList)
        {
            objectCount += 1;
            objectCount += cullingItem.cullingRenderers.Count;
        }
        if (objectCount != cullingDisTypes.Length)
        {
            Debug.LogErrorFormat("[SceneCullingModels]裁剪数量配置不一致，请用工具生成, {0}  {1}", objectCount, cullingDisTypes.Length);
        }
    }

    /// <summary>
    /// While culling is disabled, UpdateCull hides each item it scans. With immediately set, that
    /// hiding is applied at once to items that have an in-table, non-CullNone class, a transform
    /// and an existing mesh loader.
    /// </summary>
    public void SetCullEnable(bool enable, bool immediately)
    {
        isCullEnable = enable;
        // Forces the next passes to run even if the center has not moved.
        lastCheckCullingLoop = curCheckCullingLoop;
        if (!isCullEnable && immediately)
        {
            var count = cullingList.Count;
            for (int index = 0; index < count; index++)
            {
                var cullingItem = cullingList[index];
                var cullingDisType = cullingItem.cullingDisType;
                if (SceneOptimize.CameraCullingDisType.CullNone == cullingDisType)
                {
                    continue;
                }
                if ((int)cullingDisType >= cullingDistance.Length)
                {
                    continue;
                }

                var transform = cullingItem.transform;
                if (null == transform)
                {
                    continue;
                }
                if (null == sceneMeshLoader)
                {
                    continue;
                }
                SetCullingObjActive(cullingItem, Vector3.zero, false, true);
            }
        }
    }

    /// <summary>
    /// Processes the inclusive range from curCheckCullingIndex to maxCheckCount items further,
    /// clamped to the list end. With 450 items and 200 per call, successive calls cover 0–200,
    /// 200–400 and 400–449; the third wraps the index to 0 and counts a completed pass.
    /// </summary>
    private void UpdateCull(int maxCheckCount)
    {
        // Without a center, nothing is culled this call; Camera.main is adopted when present and
        // used from the next call.
        if (null == centerPoint)
        {
            if (null != Camera.main)
            {
                centerPoint = Camera.main.transform;
            }
            return;
        }
        var tmpCenterPoint = centerPoint.position;
        // Once two passes have run since the last recompute, further calls are skipped until the
        // center moves; a move restarts the two-pass window.
        if (curCheckCullingLoop - lastCheckCullingLoop >= 2) //减少帧率
        {
            if (tmpCenterPoint == lastCenterPosition) //中心点没有变化，不重新计算显示
            {
                return;
            }
            lastCheckCullingLoop = curCheckCullingLoop;
            lastCenterPosition = tmpCenterPoint;
        }

        var count = cullingList.Count;
        var first = curCheckCullingIndex;
        // For an empty list, last is -1, so the index stays 0 and the loop body never runs.
        var last = Mathf.Min(first + maxCheckCount, cullingList.Count - 1);
        curCheckCullingIndex = (last == (cullingList.Count - 1)) ? 0 : (first + maxCheckCount);
        if (curCheckCullingIndex == 0)
        {
            curCheckCullingLoop += 1;
        }

        for (int index = first; index <= last; index++)
        {
            var cullingItem = cullingList[index];
            var cullingDisType = cullingItem.cullingDisType;
            var transform = cullingItem.transform;
            if (null == transform)
            {
                continue;
            }
            if (!isCullEnable)
            {
                SetCullingObjActive(cullingItem, Vector3.zero, false, true);
                continue;
            }
            // Classified from the renderers' shared materials: the grass shader gives Grass, and
            // the plants shader, or the map shader with _RenderingMode 1, gives Tree. If nothing
            // matches and some renderer lacked a material or shader, the item stays Unkonwn and is
            // retried on a later pass; otherwise it becomes Normal.
            if (cullingItem.renderType == RenderType.Unkonwn)
            {
                var isOtherShader = true;
                for (var i = 0; i < cullingItem.cullingRenderers.Count; i++)
                {
                    var item = cullingItem.cullingRenderers[i];
                    if (null != item.renderer.sharedMaterial && null != item.renderer.sharedMaterial.shader)
                    {
                        if (item.renderer.sharedMaterial.shader.name == "YY/Grass")
                        {
                            cullingItem.renderType = RenderType.Grass;
                            break;
                        }
                        else if (item.renderer.sharedMaterial.shader.name == "Srp/Standard/SrpPlants")
                        {
                            cullingItem.renderType = RenderType.Tree;
                            break;
                        }
                        else if (item.renderer.sharedMaterial.shader.name == "Srp/Standard/SrpMap")
                        {
                            if (item.renderer.sharedMaterial.GetFloat("_RenderingMode") == 1)
                            {
                                cullingItem.renderType = RenderType.Tree;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isOtherShader = false;
                    }
                }
                if (isOtherShader)
                {
                    if (cullingItem.renderType == RenderType.Unkonwn)
                    {
                        cullingItem.renderType = RenderType.Normal;
                    }
                }
            }
            var itemPosition = cullingItem.postion;
            // The object is judged by its own position and class; SetCullingObjActive then decides
            // for each renderer.
            bool isVisible = CalcDistanceVisible(cullingDisType, itemPosition, tmpCenterPoint, cullingItem.renderType);

            SetCullingObjActive(cullingItem, tmpCenterPoint, true, isVisible);
        }
    }

    /// <summary>
    /// Works on squared distances. A zero or negative squared range from the table means always visible, and
    /// anything within distanceLimit is visible whatever its range.
    /// </summary>
    private bool CalcDistanceVisible(SceneOptimize.CameraCullingDisType cullingDisType, Vector3 itemPosition, Vector3 centerPosition, RenderType renderType, int distanceLimit = 0)
    {
        var diff = itemPosition - centerPosition;
        float cullingDistanceSqr = 0f;
        // Classes past the table end get a squared range of 1e11, roughly 316 km, so they are
        // practically never culled.
        if ((int)cullingDisType >= cullingDistance.Length)
        {
            cullingDistanceSqr = 100000000000f;
        }
        else
        {
            // Squares the scaled range: class 3 (110) with a factor of 2 gives 220, so 48400.
            cullingDistanceSqr = cullingDistance[(int)cullingDisType] * cullingDistanceFactor * (cullingDistance[(int)cullingDisType] * cullingDistanceFactor);
        }

        if (cullingDistanceSqr <= 0)
        {
            return true;
        }

        // Grass and tree caps can only shorten the range and never apply to MAX or CullNone. Class
        // 4 (120) gives 14400, and a grass distance of 50 lowers it to 2500.
        if (cullingDisType != SceneOptimize.CameraCullingDisType.MAX && cullingDisType != SceneOptimize.CameraCullingDisType.CullNone)
        {
            if (renderType == RenderType.Grass && grassDistance >= 0)
            {
                cullingDistanceSqr = System.Math.Min(cullingDistanceSqr, grassDistance * grassDistance);
            }
            else if (renderType == RenderType.Tree && treeDistance >= 0)
            {
                cullingDistanceSqr = System.Math.Min(cullingDistanceSqr, treeDistance * treeDistance);
            }
        }

        var diffSqr = diff.sqrMagnitude;
        // distanceLimit acts as a minimum range: SetCullingObjActive passes 100, so a renderer
        // within 100 units is shown even if its own range is shorter.
        if (diffSqr <= distanceLimit * distanceLimit)
        {
            return true;
        }

        return diffSqr <= cullingDistanceSqr;
    }

    /// <summary>
    /// Records the object's visibility and applies it to each renderer. A hidden object, or a call
    /// with calcChildRener false, sets every renderer alike. For a visible object, a renderer
    /// follows the object unless its own class is far below the object's, in which case its own
    /// distance is checked.
    /// </summary>
    private void SetCullingObjActive(CullingItem cullingItem, Vector3 centerPosition, bool calcChildRener, bool isActive)
    {
        cullingItem.isActive = isActive;
        for (int i = 0; i < cullingItem.cullingRenderers.Count; i++)
        {
            var renderItem = cullingItem.cullingRenderers[i];
            if (!calcChildRener || !isActive)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }

            if (cullingItem.cullingRenderers.Count == 1)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }
            if (SceneOptimize.CameraCullingDisType.CullNone == renderItem.cullingDisType)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }
            if ((int)renderItem.cullingDisType >= 11)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }
            // A renderer whose class is at most 3 steps below the object's follows the object.
            if ((int)cullingItem.cullingDisType - (int)renderItem.cullingDisType <= 3)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }

            if((int)renderItem.cullingDisType > 6)
            {
                SetRendererActive(renderItem, isActive);
                continue;
            }

            var itemPosition = renderItem.postion;
            // For object class 9 and renderer class 2, the gap is 7 and 2 is not above 6. The
            // renderer is therefore visible within 100 units, or within 90 times the factor, of
            // the center.
            bool itemIsVisible = CalcDistanceVisible(renderItem.cullingDisType, itemPosition, centerPosition, cullingItem.renderType, 100);
            SetRendererActive(renderItem, itemIsVisible);
        }
    }

    /// <summary>
    /// Acts only on a change, so repeated passes do not re-request or cancel loads. Showing asks
    /// each existing loader to load the renderer's mesh and material, and hiding asks them to
    /// cancel. The mesh loader receives the renderer cast with as, which yields null for renderers
    /// that are not MeshRenderers.
    /// </summary>
    private void SetRendererActive(CullingItem.CullingRenderItem rendererItem, bool isActive)
    {
        if (rendererItem.isActive == isActive)
            return;
        rendererItem.SetIsActive(isActive);

        if(sceneMeshLoader != null)
        {
            if (isActive)
            {
                sceneMeshLoader.TryLoadMesh(rendererItem.renderer as MeshRenderer);
            }
            else
            {
                sceneMeshLoader.TryCancelLoadMesh(rendererItem.renderer as MeshRenderer);
            }
        }
        if (sceneMaterialLoader != null)
        {
            if (isActive)
            {
                sceneMaterialLoader.TryLoadMaterial(rendererItem);
            }
            else
            {
                sceneMaterialLoader.TryCancelLoadMaterial(rendererItem);
            }
        }
    }



    #endregion

    #region Calc Delails
    /// <summary>
    /// The three roots share one running index in the order Models, Waters, Colliders, which must
    /// match the order of cullingDisTypes; a missing root consumes no entries.
    /// </summary>
    public void GetAllObjects(List<CullingItem> cullingList)
    {
        var index = 0;
        GetObjects("Main/Models", cullingList, ref index);
        GetObjects("Main/Waters", cullingList, ref index);
        GetObjects("Main/Colliders", cullingList, ref index);
    }

    /// <summary>
    /// Collects MeshFilters, including inactive ones, under the three roots with Models first.
    /// Waters and Colliders are optional and are gathered through pooled temporary lists that are
    /// returned after their contents are appended.
    /// </summary>
    public void GetCullingMeshFilters(List<MeshFilter> meshFilters)
    {
        var goModels = GameObject.Find("Main/Models");
        goModels.GetComponentsInChildren<MeshFilter>(true, meshFilters);
        var goWaters = GameObject.Find("Main/Waters");
        if (null != goWaters)
        {
            var meshFilterWaters = ListPool<MeshFilter>.Get();
            goWaters.GetComponentsInChildren<MeshFilter>(true, meshFilterWaters);
            meshFilters.AddRange(meshFilterWaters);
            ListPool<MeshFilter>.Release(meshFilterWaters);
        }
        var goColliders = GameObject.Find("Main/Colliders");
        if (null != goColliders)
        {
            var MeshFilterColliders = ListPool<MeshFilter>.Get();
            goColliders.GetComponentsInChildren<MeshFilter>(true, MeshFilterColliders);
            meshFilters.AddRange(MeshFilterColliders);
            ListPool<MeshFilter>.Release(MeshFilterColliders);
        }
    }


    /// <summary>
    /// Only direct children that are active in the hierarchy become items. Each item takes the next
    /// index, then each enabled, active renderer under it, including its own, takes one more in
    /// GetComponentsInChildren order. A size is passed along, but GetCullingDistance picks the
    /// class by index alone.
    /// </summary>
    public void GetObjects(string path, List<CullingItem> cullingList, ref int cfgIndex)
    {
        GameObject parantGo = GameObject.Find(path);
        if (null == parantGo)
        {
            return;
        }
        var childCount = parantGo.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform transform = parantGo.transform.GetChild(i);
            bool isGOValid = CalcGameObjectValid(transform.gameObject);
            if (isGOValid)
            {
                var cullDis = GetCullingDistance(transform.gameObject, GetObjectSize(transform.gameObject), cfgIndex);
                cfgIndex++;

                CullingItem item = new CullingItem();
                item.cullingDisType = cullDis;
                item.transform = transform;
                var renderers = ListPool<Renderer>.Get();
                transform.GetComponentsInChildren(renderers);
                foreach (var renderer in renderers)
                {
                    var isValid = CalcIsRenererValid(renderer);
                    if (isValid)
                    {
                        var position = renderer.transform.position;
                        var sceneBatchRenderer = renderer.GetComponent<SceneBatchRenderer>();
                        if (null != sceneBatchRenderer)
                        {
                            // Batched renderers are measured from the batch center rather than
                            // from their transform.
                            position = sceneBatchRenderer.centerPosition;
                        }
                        var renderItem = new CullingItem.CullingRenderItem();
                        renderItem.renderer = renderer;
                        renderItem.isMaterialCanRendering = null == renderer.sharedMaterial;
                        renderItem.postion = position;
                        renderItem.cullingDisType = GetCullingDistance(renderer.gameObject, GetRendererSize(renderer), cfgIndex);
                        cfgIndex++;
                        item.cullingRenderers.Add(renderItem);
                    }
                }

                var position2 = transform.position;
                var sceneBatchRenderer2 = transform.GetComponent<SceneBatchRenderer>();
                if (null != sceneBatchRenderer2)
                {
                    position2 = sceneBatchRenderer2.centerPosition;
                }
                item.postion = position2;
                cullingList.Add(item);
                ListPool<Renderer>.Release(renderers);
            }
        }
    }

    public bool CalcGameObjectValid(GameObject gameObject)
    {
        if (!gameObject.activeInHierarchy)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Disabled renderers and renderers on inactive objects are left out and so consume no index.
    /// </summary>
    public bool CalcIsRenererValid(Renderer renderer)
    {
        if (!renderer.enabled)
        {
            return false;
        }
        if (!renderer.gameObject.activeInHierarchy)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the precomputed class at cfgIndex. With no array, every object is CullNone; an index
    /// past the end logs an error and also yields CullNone.
    /// </summary>
    private SceneOptimize.CameraCullingDisType GetCullingDistance(GameObject gameObject, Vector3 size, int cfgIndex)
    {
        if (null == cullingDisTypes || cullingDisTypes.Length == 0)
        {
            return SceneOptimize.CameraCullingDisType.CullNone;
        }
        else
        {
            if (cfgIndex >= 0 && cfgIndex < cullingDisTypes.Length)
            {
                return cullingDisTypes[cfgIndex];
            }
            Debug.LogErrorFormat("[SceneOptimize] CalcCullDistance失败, {0}  {1} {2}", gameObject.name, cfgIndex, cullingDisTypes.Length);
            return SceneOptimize.CameraCullingDisType.CullNone;
        }
    }

    private Vector3 GetRendererSize(Renderer renderer)
    {
        return renderer.bounds.size;
    }

    /// <summary>
    /// Returns zero for no renderers, or a single renderer's bounds. For several renderers it
    /// returns their union grown from the object's pivot, so the pivot is always inside: a pivot at
    /// the origin and renderers spanning x 10 to 12 give an x size of 12.
    /// </summary>
    private Vector3 GetObjectSize(GameObject gameObject)
    {
        Vector3 size = Vector3.zero;
        var renderers = ListPool<Renderer>.Get();
        gameObject.GetComponentsInChildren(renderers);
        if (renderers.Count == 0)
        {
            size = Vector3.zero;
        }
        else if (renderers.Count == 1)
        {
            size = renderers[0].bounds.size;
        }
        else
        {
            var totalBounds = new Bounds(gameObject.transform.position, Vector3.zero);
            foreach (var renderer in renderers)
            {
                totalBounds.Encapsulate(renderer.bounds);
            }
            size = totalBounds.size;
        }

        ListPool<Renderer>.Release(renderers);
        return size;
    }

    #endregion
}
