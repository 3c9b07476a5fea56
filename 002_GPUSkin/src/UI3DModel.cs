/*
 * Shows 3D models inside the UI. Models added with OnAddGameobject are parented here, take this
 * object's layer, and draw at the sorting order OverrideOrderGroupMgr gives this object. Their
 * materials' keywords and render queues are recorded when added, so they can be restored
 * (ResumeMaterialsKeywordsAndRenderQueue, OnRemoveGameObject). SetIsGrey greys the actors among
 * them; SetIsSupportClip turns UI clipping on or off in their materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI3DModel : MonoBehaviour, IOverrideOrder
{
    /// <summary>
    /// Snapshot of one material slot, taken when its renderer is first added.
    /// </summary>
    private struct MaterialState
    {
        public string[] keywords;
        public int renderQueue;
    }

    /// <summary>
    /// Each renderer maps to one state per material slot. The keys are also the renderers that
    /// SetIsSupportClip and SetOverrideOrder reach.
    /// </summary>
    private readonly Dictionary<Renderer, MaterialState[]> savedStates = new Dictionary<Renderer, MaterialState[]>();
    private bool isGrey;
    private bool isSupportClip;
    /// <summary>
    /// Last order set by SetOverrideOrder, handed to models added later.
    /// </summary>
    private int sortingOrder;

    public GameObject GetTarget()
    {
        return gameObject;
    }

    public void OnAddGameobject(GameObject go)
    {
        if (go == null) return;
        go.transform.SetParent(transform, false);
        foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = gameObject.layer;
        foreach (var r in go.GetComponentsInChildren<Renderer>(true))
        {
            // A renderer already recorded keeps its first snapshot, so adding it again cannot
            // replace the originals with changed keywords.
            if (!savedStates.ContainsKey(r))
            {
                var mats = r.sharedMaterials;
                var states = new MaterialState[mats.Length];
                for (int i = 0; i < mats.Length; i++)
                {
                    // A null slot keeps a default state whose null keywords make
                    // ResumeMaterialsKeywordsAndRenderQueue skip it.
                    if (mats[i] != null) states[i] = new MaterialState { keywords = mats[i].shaderKeywords, renderQueue = mats[i].renderQueue };
                }
                savedStates.Add(r, states);
            }
            // New renderers take the current order and clip setting at once, without waiting for
            // the next SetOverrideOrder or SetIsSupportClip.
            r.sortingOrder = sortingOrder;
            SetClip(r, isSupportClip);
        }
        foreach (var actor in go.GetComponentsInChildren<ActorRender>(true)) actor.SetIsGray(isGrey);
    }

    public void OnRemoveGameObject(GameObject go)
    {
        if (go == null) return;
        foreach (var r in go.GetComponentsInChildren<Renderer>(true))
        {
            // Restore before removing, because the restore looks up the snapshot in savedStates.
            ResumeMaterialsKeywordsAndRenderQueue(r);
            savedStates.Remove(r);
        }
    }

    public void ResumeMaterialsKeywordsAndRenderQueue(Renderer renderer)
    {
        MaterialState[] states;
        if (renderer == null || !savedStates.TryGetValue(renderer, out states)) return;
        var mats = renderer.sharedMaterials;
        // Stops at the shorter array if the renderer's slot count has changed since the snapshot.
        for (int i = 0; i < mats.Length && i < states.Length; i++)
        {
            if (mats[i] == null || states[i].keywords == null) continue;
            // sharedMaterials are the material assets themselves, so this restore and SetClip
            // affect every renderer that shares them.
            mats[i].shaderKeywords = states[i].keywords;
            mats[i].renderQueue = states[i].renderQueue;
        }
    }

    public void SetIsGrey(bool isGrey)
    {
        this.isGrey = isGrey;
        // Searches all children, not only recorded models, so actors parented here by other means
        // also turn grey.
        foreach (var actor in GetComponentsInChildren<ActorRender>(true)) actor.SetIsGray(isGrey);
    }

    public void SetIsSupportClip(bool isSupportClip)
    {
        this.isSupportClip = isSupportClip;
        foreach (var r in savedStates.Keys)
        {
            if (r != null) SetClip(r, isSupportClip);
        }
    }

    public void SetOverrideOrder(int order, int orderInterval, int maxOrder, bool enabledBloom, out int incOrder)
    {
        // The order is capped: order 120 with maxOrder 100 gives 100. An incOrder of 1 claims a
        // single order slot.
        sortingOrder = Mathf.Min(order, maxOrder);
        foreach (var r in savedStates.Keys)
        {
            if (r != null) r.sortingOrder = sortingOrder;
        }
        incOrder = 1;
    }

    private static void SetClip(Renderer renderer, bool on)
    {
        foreach (var mat in renderer.sharedMaterials)
        {
            if (mat == null) continue;
            if (on) mat.EnableKeyword("ENABLE_UI_CLIP");
            else mat.DisableKeyword("ENABLE_UI_CLIP");
        }
    }

    private void OnEnable()
    {
        // Registering on enable and unregistering on disable keeps a disabled model out of order
        // assignment.
        OverrideOrderGroupMgr.Instance.AddOverrideOrder(this);
    }

    private void OnDisable()
    {
        OverrideOrderGroupMgr.Instance.RemoveOverrideOrder(this);
    }
}
