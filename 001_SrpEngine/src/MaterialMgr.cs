/*
 * Gives each renderer private material copies while remembering its original shared materials, so
 * per-renderer edits can later be undone. A dictionary keyed by renderer holds a pooled item with
 * three arrays: the original shared materials, plain clones and keyword clones. The Get methods
 * create the item on first use and fill each clone array once. Resume, SetSharedMaterial and the
 * per-frame sweep release the clones and return the item to the pool. Update must run each frame
 * to drop entries whose renderer was destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialMgr : SrpEngine.Singleton<MaterialMgr>
{
    /// <summary>
    /// Only forgets the tracked entries; it does not release their clones or return the items to
    /// the pool.
    /// </summary>
    public void OnGameStop()
    {
        rendererMatsDic.Clear();
    }

    public void Update()
    {
        UpdateDelInvalidRender();
    }

    /// <summary>
    /// Unity's overloaded == makes a destroyed renderer compare equal to null, which is how stale
    /// keys are found. The loop breaks right after Remove because changing the dictionary
    /// invalidates the foreach enumerator, so each Update call cleans at most one stale entry.
    /// </summary>
    private void UpdateDelInvalidRender()
    {
        foreach (var item in rendererMatsDic)
        {
            if (null == item.Key)
            {
                item.Value.DestroyCloneMats();
                item.Value.DestroySharedKeywordCloneMats();
                rendererMatsDic.Remove(item.Key);
                rendererItemPool.Release(item.Value);
                break;
            }
        }
    }

    // 用于支持materials属性只读
    private Dictionary<Renderer, RendererItem> rendererMatsDic = new Dictionary<Renderer, RendererItem>();

    /// <summary>
    /// Releases both clone arrays of a tracked renderer, stops tracking it and pools the item; an
    /// untracked renderer is left alone.
    /// </summary>
    private void TryDestroyCloneMats(Renderer renderer)
    {
        RendererItem rendererItem;
        if (rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            rendererItem.DestroyCloneMats();
            rendererItem.DestroySharedKeywordCloneMats();
            rendererMatsDic.Remove(renderer);
            rendererItemPool.Release(rendererItem);
        }
    }


    public Material GetSharedKeywordClonedMaterial(Renderer renderer, string keyword)
    {
        var mats = GetSharedKeywordClonedMaterials(renderer, keyword);
        if (mats.Length == 0)
            return null;
        return mats[0];
    }

    /// <summary>
    /// Builds the keyword clones once per renderer and caches them. The first call snapshots the
    /// shared materials, clones each through MaterialDatas with the keyword, assigns the clones as
    /// the renderer's materials and stores them; later calls return the cached array.
    /// </summary>
    public Material[] GetSharedKeywordClonedMaterials(Renderer renderer, string keyword)
    {
        if (null == renderer)
            return new Material[0];

        RendererItem rendererItem;
        if (!rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            rendererItem = rendererItemPool.Get();
            rendererMatsDic.Add(renderer, rendererItem);
        }

        if (rendererItem.sharedKeywordCloneMats != null)
            return rendererItem.sharedKeywordCloneMats;

        // The stored snapshot is preferred because, once clones are assigned,
        // renderer.sharedMaterials returns the clones rather than the originals.
        var sharedMats = rendererItem.sharedMats != null ? rendererItem.sharedMats : renderer.sharedMaterials;
        rendererItem.sharedMats = sharedMats;
        List<Material> sharedMatList = SrpEngine.ListPool<Material>.Get();
        for (int i = 0; i < sharedMats.Length; ++i)
        {
            var sharedMat = sharedMats[i];
            // Null slots and materials that MaterialDatas reports as clones are skipped, so the
            // clone array can be shorter than the snapshot; for example [A, null, cloneOfB] yields
            // one clone, of A.
            if (null != sharedMat && !SrpEngine.WebGL.MaterialDatas.IsCloneMaterial(sharedMat))
            {
                sharedMatList.Add(sharedMat);
            }
        }

        if (sharedMatList.Count > 0)
        {
            var cloneMats = new Material[sharedMatList.Count];
            for (int i = 0; i < sharedMatList.Count; ++i)
            {
                cloneMats[i] = SrpEngine.WebGL.MaterialDatas.GetSharedKeywordClonedMaterial(sharedMatList[i], keyword);
                if (cloneMats[i] == null)
                {
                    Debug.LogErrorFormat("[MaterialMgr] GetSharedKeywordClonedMaterials, 材质球为空: {0}, {1}, {2}", renderer.name, sharedMatList[i], cloneMats[i]);
                }
            }

            renderer.materials = cloneMats;
            rendererItem.sharedKeywordCloneMats = cloneMats;
        }
        else
        {
            // An empty array, unlike null, marks the work as done, so a renderer with nothing to
            // clone is not rescanned on every call.
            rendererItem.sharedKeywordCloneMats = new Material[0];
        }

        SrpEngine.ListPool<Material>.Release(sharedMatList);
        return rendererItem.sharedKeywordCloneMats;
    }

    public Material GetClonedMaterial(Renderer renderer)
    {
        var mats = GetClonedMaterials(renderer);
        if (mats.Length == 0)
            return null;
        return mats[0];
    }

    /// <summary>
    /// Lookup only: returns null for an untracked renderer or one whose plain clones were never
    /// built, and never creates an entry.
    /// </summary>
    public Material[] TryGetClonedMaterials(Renderer renderer)
    {
        RendererItem rendererItem;
        if (null != renderer && rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            return rendererItem.cloneMats;
        }
        return null;
    }

    /// <summary>
    /// Same flow as the keyword variant but with plain clones cached in cloneMats; the two caches
    /// are independent, and whichever was built last is the array assigned to renderer.materials.
    /// </summary>
    public Material[] GetClonedMaterials(Renderer renderer)
    {
        if (null == renderer)
            return new Material[0];

        RendererItem rendererItem;
        if (!rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            rendererItem = rendererItemPool.Get();
            rendererMatsDic.Add(renderer, rendererItem);
        }

        if (rendererItem.cloneMats != null)
            return rendererItem.cloneMats;

        var sharedMats = rendererItem.sharedMats != null ? rendererItem.sharedMats : renderer.sharedMaterials;
        rendererItem.sharedMats = sharedMats;
        List<Material> sharedMatList = SrpEngine.ListPool<Material>.Get();
        for (int i = 0; i < sharedMats.Length; ++i)
        {
            var sharedMat = sharedMats[i];
            if (null != sharedMat && !SrpEngine.WebGL.MaterialDatas.IsCloneMaterial(sharedMat))
            {
                sharedMatList.Add(sharedMat);
            }
        }

        if (sharedMatList.Count > 0)
        {
            var cloneMats = new Material[sharedMatList.Count];
            for (int i = 0; i < sharedMatList.Count; ++i)
            {
                cloneMats[i] = SrpEngine.WebGL.MaterialDatas.GetClonedMaterial(sharedMatList[i]);
            }

            renderer.materials = cloneMats;
            rendererItem.cloneMats = cloneMats;
        }
        else
        {
            rendererItem.cloneMats = new Material[0];
        }

        SrpEngine.ListPool<Material>.Release(sharedMatList);
        return rendererItem.cloneMats;
    }

    public Material[] TryGetSharedMaterials(Renderer renderer)
    {
        RendererItem rendererItem;
        if (null != renderer && rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            return rendererItem.sharedMats;
        }
        return null;
    }

    private Material[] GetSharedMaterials(Renderer renderer)
    {
        if (null == renderer)
            return new Material[0];

        RendererItem rendererItem;
        if (rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            return rendererItem.sharedMats;
        }
        return renderer.sharedMaterials;
    }

    public Material GetSharedMaterial(Renderer renderer)
    {
        if (null == renderer)
            return null;

        // 取调用方在框架之外对 renderer.material/materials 的改动
        if (!rendererMatsDic.ContainsKey(renderer))
            return renderer.sharedMaterial;

        var mats = GetSharedMaterials(renderer);
        if (mats.Length == 0)
            return null;
        return mats[0];
    }

    /// <summary>
    /// Puts the original shared materials back and drops all tracking for the renderer; an
    /// untracked renderer is unchanged.
    /// </summary>
    public void ResumeSharedMaterials(Renderer renderer)
    {
        if (null == renderer)
            return;

        RendererItem rendererItem;
        if (rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            // Read before TryDestroyCloneMats, which returns the item to the pool, where it can be
            // cleared and reused.
            var sharedMats = rendererItem.sharedMats;
            TryDestroyCloneMats(renderer);
            renderer.sharedMaterials = sharedMats;
        }
    }

    /// <summary>
    /// The first GetClonedMaterials call makes sure the entry exists with both sharedMats and
    /// cloneMats filled, which RendererItem.TryAddSharedMaterial relies on. The second call returns
    /// the updated cached clones for the renderer.
    /// </summary>
    public void TryAddSharedMaterial(Renderer renderer, Material sharedMaterial)
    {
        GetClonedMaterials(renderer);
        RendererItem rendererItem;
        if (rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            rendererItem.TryAddSharedMaterial(sharedMaterial);
            renderer.sharedMaterials = GetClonedMaterials(renderer);
        }
    }

    public void TryRemoveSharedMaterial(Renderer renderer, Material sharedMaterial)
    {
        GetClonedMaterials(renderer);
        RendererItem rendererItem;
        if (rendererMatsDic.TryGetValue(renderer, out rendererItem))
        {
            rendererItem.TryRemoveSharedMaterial(sharedMaterial);
            renderer.sharedMaterials = GetClonedMaterials(renderer);
        }
    }

    /// <summary>
    /// Discards any clones and tracking, then gives the renderer exactly one shared material.
    /// </summary>
    public void SetSharedMaterial(Renderer renderer, Material material)
    {
        if (null == renderer)
            return;

        TryDestroyCloneMats(renderer);
        renderer.sharedMaterials = new Material[] { material };
    }

    // 对象池
    static SrpEngine.ObjectPool<RendererItem> rendererItemPool = new SrpEngine.ObjectPool<RendererItem>(
        (RendererItem l) =>
        {
            // Resets all three arrays so a reused item starts out as if its renderer had never
            // been tracked.
            l.Clear();
        });

    /// <summary>
    /// Per-renderer state; in each array null means not yet built, and an empty array means built
    /// with nothing to clone.
    /// </summary>
    private class RendererItem
    {
        public Material[] sharedMats;
        public Material[] cloneMats;
        public Material[] sharedKeywordCloneMats;

        public void Clear()
        {
            sharedMats = null;
            cloneMats = null;
            sharedKeywordCloneMats = null;
        }

        public void DestroyCloneMats()
        {
            if (cloneMats == null)
                return;

            for (int i = 0; i < cloneMats.Length; ++i)
                SrpEngine.WebGL.MaterialDatas.ReleaseClonedMaterial(cloneMats[i]);
            cloneMats = null;
        }
        public void DestroySharedKeywordCloneMats()
        {
            if (sharedKeywordCloneMats == null)
                return;

            for (int i = 0; i < sharedKeywordCloneMats.Length; ++i)
                SrpEngine.WebGL.MaterialDatas.ReleaseSharedKeywordClonedMaterial(sharedKeywordCloneMats[i]);
            sharedKeywordCloneMats = null;
        }

        /// <summary>
        /// Ignores a material already in the snapshot; otherwise it appends the material to
        /// sharedMats and its new clone to cloneMats, so both arrays grow at the same position.
        /// </summary>
        public void TryAddSharedMaterial(Material sharedMat)
        {
            foreach (var mat in sharedMats)
            {
                if (mat == sharedMat)
                    return;
            }
            List<Material> newMats = SrpEngine.ListPool<Material>.Get();
            newMats = new List<Material>(sharedMats);
            newMats.Add(sharedMat);
            sharedMats = newMats.ToArray();

            var clonedMat = SrpEngine.WebGL.MaterialDatas.GetClonedMaterial(sharedMat);
            List<Material> clonedMats = new List<Material>(cloneMats);
            clonedMats.Add(clonedMat);
            cloneMats = clonedMats.ToArray();
            // Logs an error once the clone list reaches four entries; the material is still added.
            if (clonedMats.Count >= 4)
            {
                Debug.LogErrorFormat("[MateriallMgr]TryAddSharedMaterial出Bug!!! 数量超过{0}, {1}", sharedMat.name , clonedMats.Count);
            }
        }

        /// <summary>
        /// Finds the material's first index in sharedMats and removes that slot and its clone. It
        /// then releases the removed clone; a material not in the snapshot is ignored.
        /// </summary>
        public void TryRemoveSharedMaterial(Material sharedMat)
        {
            bool exist = false;
            foreach (var mat in sharedMats)
            {
                if (mat == sharedMat)
                    exist = true;
            }

            if (!exist)
                return;

            var newMats = new List<Material>(sharedMats);
            var index = newMats.IndexOf(sharedMat);
            newMats.RemoveAt(index);
            sharedMats = newMats.ToArray();

            // cloneMats skips null and already cloned slots, so its index counts only the others.
            var cloneIndex = 0;
            for (int i = 0; i < index; ++i)
            {
                if (null != newMats[i] && !SrpEngine.WebGL.MaterialDatas.IsCloneMaterial(newMats[i]))
                    ++cloneIndex;
            }
            var newClonedMats = new List<Material>(cloneMats);
            var clonedMat = cloneMats[cloneIndex];
            newClonedMats.RemoveAt(cloneIndex);
            cloneMats = newClonedMats.ToArray();

            SrpEngine.WebGL.MaterialDatas.ReleaseClonedMaterial(clonedMat);
        }
    }
}
