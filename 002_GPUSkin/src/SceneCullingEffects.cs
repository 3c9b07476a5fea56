/*
 * Turns scene effects found under Main/Effects on and off by their distance from a center point,
 * by default the main camera. Initialize collects the effects, pairs each one by index with a
 * CameraCullingDisType and disables them all. Each Update then checks a small rolling window of
 * effects and enables those within their type's scaled distance. Once the center stops moving
 * across full passes, checking pauses until it moves again.
 */
using Game;
using static SceneOptimize;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneCullingEffects
{
    /// <summary>
    /// Parallel to effectList: entry i gives the distance band for effect i.
    /// </summary>
    private CameraCullingDisType[] cullingDisTypes;
    List<GameObjectAttach> effectList;
    bool isInitialized = false;

    Transform centerPoint = null;

    /// <summary>
    /// The smaller of the two lengths, so surplus entries on either side are never checked.
    /// </summary>
    int cullingEffectCount = 0;
    /// <summary>
    /// Pass number at which the center position was last recorded; curCheckCullingLoop counts
    /// completed passes.
    /// </summary>
    int lastCheckCullingLoop = 0;
    int curCheckCullingLoop = 0;
    int curCheckCullingIndex = 0;

    /// <summary>
    /// World-unit distances indexed by the integer value of CameraCullingDisType.
    /// </summary>
    float[] cullingDistance = new float[] { 30, 50, 70, 90, 120, 150, 180, 220, 260, 300};

    /// <summary>
    /// Far from any real position, so the first comparison sees a change.
    /// </summary>
    Vector3 lastCenterPosition = new Vector3(-999999, -999999, 999999);
    float cullingDistanceFactor = 1f;

    public void Initialize(CameraCullingDisType[] cullingDisTypes)
    {
        // Returns before setting isInitialized, so Update does nothing and effects keep their
        // current state.
        if (!SrpEngine.SystemInfos.GetIsAssetBundle())
        {
            return;
        }

        isInitialized = true;

        // An empty array gives a count of 0; UpdateCull's window is then empty and no effect is
        // touched.
        if (null == cullingDisTypes)
        {
            cullingDisTypes = new CameraCullingDisType[] { };
        }

        this.cullingDisTypes = cullingDisTypes;

        effectList = new List<GameObjectAttach>();
        GetAllEffects(effectList);

        cullingEffectCount = Convert.ToInt32(Mathf.Min(cullingDisTypes.Length, effectList.Count));

        // All effects start disabled, including any past cullingEffectCount, which culling never
        // re-enables.
        foreach (GameObjectAttach effect in effectList)
        {
            effect.enabled = false;
        }
    }

    public void OnDestroy()
    {
        isInitialized = false;
    }

    /// <summary>
    /// Only logs the mismatch; culling still runs over the shorter length.
    /// </summary>
    public void CheckWarming(string unitySceneBundleName)
    {
        if (null != cullingDisTypes && null != effectList && cullingDisTypes.Length != effectList.Count)
        {
            Debug.LogErrorFormat("[SceneCullingEffects]裁剪数量配置不一致，请用工具生成, {0}  {1}  {2}", unitySceneBundleName, effectList.Count, cullingDisTypes.Length);
        }
    }

    public void SetCenterPoint(Transform centerPoint)
    {
        this.centerPoint = centerPoint;
    }

    /// <summary>
    /// Scales every band; for example, a factor of 0.5 turns Cull30 effects off beyond 15 units.
    /// </summary>
    public void SetCullingDistanceFactor(float factor)
    {
        this.cullingDistanceFactor = factor;
        lastCheckCullingLoop = curCheckCullingLoop;
    }


    public void Update()
    {
        if (!isInitialized)
        {
            return;
        }

        // A window of 2 checks three effects per call, because the bounds are inclusive.
        UpdateCull(2);
    }

    private void UpdateCull(int maxCheckCount)
    {
        // Adopts the main camera but skips checking on this call; without a main camera, nothing
        // is checked.
        if (null == centerPoint)
        {
            if (null != Camera.main)
            {
                centerPoint = Camera.main.transform;
            }

            return;
        }

        Vector3 centerPosition = centerPoint.position;

        // 检查相机位置是否发生变化
        if (curCheckCullingLoop - lastCheckCullingLoop >= 2)
        {
            if (centerPosition == lastCenterPosition)
            {
                return;
            }

            lastCheckCullingLoop = curCheckCullingLoop;
            lastCenterPosition = centerPosition;
        }


        int curIndex = curCheckCullingIndex;
        // With 5 effects, windows run 0-2 and then 2-4; the shared end index is checked twice,
        // after which the index resets to 0 and one pass is counted.
        int toIndex = Mathf.Min(curIndex + maxCheckCount, cullingEffectCount - 1);

        if (toIndex >= cullingEffectCount - 1)
        {
            curCheckCullingIndex = 0;
        }
        else
        {
            curCheckCullingIndex = curIndex + maxCheckCount;
        }

        if (curCheckCullingIndex == 0)
        {
            curCheckCullingLoop++;
        }

        for (int i = curIndex; i <= toIndex; i++)
        {
            GameObjectAttach effect = effectList[i];
            CameraCullingDisType cullingDisType = cullingDisTypes[i];
            Vector3 itemPosition = effect.transform.position;
            bool isVisibleInCamara = CalcDistanceVisible(cullingDisType, itemPosition, centerPosition);
            effect.enabled = isVisibleInCamara;
        }
    }

    private bool CalcDistanceVisible(CameraCullingDisType cullingDisType, Vector3 itemPosition, Vector3 centerPosition, int distanceLimit = 0)
    {
        Vector3 dist = itemPosition - centerPosition;

        float limitDisSqrt = 0;

        // Types past the table get a squared limit of 1e11 (about 316,000 units), so they
        // effectively never cull.
        if ((int)cullingDisType >= cullingDistance.Length)
        {
            limitDisSqrt = 100000000000.0f;
        }
        else
        {
            // Scales and then squares the distance to compare it with sqrMagnitude without a
            // square root; for example, index 1 with factor 1.5 gives 75 units and a limit of
            // 5625.
            limitDisSqrt = (float)(cullingDistance[(int)cullingDisType] * cullingDistanceFactor) * (float)(cullingDistance[(int)cullingDisType] * cullingDistanceFactor);
        }

        // A factor of 0 gives a limit of 0, which means always visible, not always hidden.
        if (limitDisSqrt <= 0)
        {
            return true;
        }

        float itemDistSqrt = dist.sqrMagnitude;

        if (itemDistSqrt <= distanceLimit * distanceLimit)
        {
            return true;
        }

        return itemDistSqrt <= limitDisSqrt;
    }

    public void GetAllEffects(List<GameObjectAttach> effectList)
    {
        // GameObject.Find matches only an active Effects object under Main; if there is none, the
        // list stays empty.
        GameObject mainObj = GameObject.Find("Main/Effects");

        if (null == mainObj)
        {
            return;
        }

        // The true argument also collects effects on inactive children.
        mainObj.GetComponentsInChildren(true, effectList);
    }


    #region calc auto cullingDis
    /// <summary>
    /// Picks the first band whose threshold exceeds size, comparing squares; for example, size 27
    /// gives 729, which is not below 625 but is below 900, so the result is Cull70.
    /// </summary>
    public CameraCullingDisType CalcCullDistanceInEditor(GameObject gameObject, float size)
    {
        CameraCullingDisType disType = CameraCullingDisType.CullNone;

        float squareSize = size * size;

        if (squareSize < 10 * 10)
        {
            disType = CameraCullingDisType.Cull30;
        }
        else if (squareSize < 25 * 25)
        {
            disType = CameraCullingDisType.Cull50;
        }
        else if (squareSize < 30 * 30)
        {
            disType = CameraCullingDisType.Cull70;
        }
        else if (squareSize < 35 * 35)
        {
            disType = CameraCullingDisType.Cull90;
        }
        else if (squareSize < 40 * 40)
        {
            disType = CameraCullingDisType.Cull120;
        }
        else if (squareSize < 50 * 50)
        {
            disType = CameraCullingDisType.Cull150;
        }
        else if (squareSize < 60 * 60)
        {
            disType = CameraCullingDisType.Cull180;
        }
        else if (squareSize < 100 * 100)
        {
            disType = CameraCullingDisType.Cull220;
        }
        else if (squareSize < 200 * 200)
        {
            disType = CameraCullingDisType.Cull260;
        }
        else if (squareSize < 300 * 300)
        {
            disType = CameraCullingDisType.Cull300;
        }
        else
        {
            disType = CameraCullingDisType.CullNone;
        }

        // An object has a single layer, so at most one of these adjustments applies;
        // ImportantCullingMax forces MAX, which the final clamp turns into CullNone.
        if (gameObject.layer == GameLayers.ImportantCullingDec1)
        {
            disType--;
        }
        else if (gameObject.layer == GameLayers.ImportantCullingDec2)
        {
            disType -= 2;
        }

        if (gameObject.layer == GameLayers.ImportantCulling1)
        {
            disType++;
        }
        else if (gameObject.layer == GameLayers.ImportantCulling2)
        {
            disType += 2;
        }
        else if (gameObject.layer == GameLayers.ImportantCullingMax)
        {
            disType = CameraCullingDisType.MAX;
        }

        // For example, size 5 on ImportantCullingDec2 yields two steps below Cull30, which this
        // clamps back to Cull30.
        if (disType <= CameraCullingDisType.Cull30)
        {
            disType = CameraCullingDisType.Cull30;
        }

        if (disType >= CameraCullingDisType.MAX)
        {
            disType = CameraCullingDisType.CullNone;
        }

        return disType;
    }
    #endregion
}
