/*
 * Tracks how long objects carrying an SRPEffect or IActorRender stay active and how many triangles
 * their skinned meshes have, then uploads a CSV of the totals. The public hooks do nothing unless
 * the profile is open. Each hook forwards to OnEnable, OnDisable or OnDestroy, which keep one
 * pooled GoItem per GameObject and add enable-to-disable time to it. On destroy, and on each
 * report, CalcSkins moves that time into SkinRecordItems grouped by the object's bundle and asset
 * name. Report turns those records into CSV rows with a weighted score.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.Events;

namespace SrpEngine.WebGL
{
    public class WebGLSkinProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Per-GameObject tracking state; items come from a pool that is given Clear as its reset
        /// action.
        /// </summary>
        class GoItem
        {
            public bool isActive;
            public string abName;
            public string assetName;
            public GameObject go;
            public SRPEffect effect;
            public IActorRender actorRender;
            
            /// <summary>
            /// Frame time of the latest enable; totalActiveTime holds time not yet moved into skin
            /// records.
            /// </summary>
            public float lastEnableTime;
            public float totalActiveTime;

            public void Clear()
            {
                isActive = false;
                abName = string.Empty;
                assetName = string.Empty;
                go = null;
                effect = null;
                actorRender = null;
                lastEnableTime = 0f;
                totalActiveTime = 0f;
            }
        }
        
        /// <summary>
        /// One report row: a skinned-renderer position under one object key, with its accumulated
        /// time and a triangle count per LOD level.
        /// </summary>
        class SkinRecordItem
        {
            public string name;
            public float totalActiveTime;
            public string meshName;
            public int triangleCount;
            public int triangleCountLod1;
            public int triangleCountLod2;
        }
        
        private ObjectPool<GoItem> goItemPool = new ObjectPool<GoItem>(l => { l.Clear(); });
        
        /// <summary>
        /// Objects being tracked; an entry is removed only on destroy.
        /// </summary>
        private Dictionary<GameObject, GoItem> goDic = new Dictionary<GameObject, GoItem>();
        /// <summary>
        /// Keyed by "abName#assetName" or by the object name, and shared by all objects with that
        /// key. It is never cleared, so each report repeats earlier totals.
        /// </summary>
        private Dictionary<string, List<SkinRecordItem>> skinRecordsDic = new Dictionary<string, List<SkinRecordItem>>();
        private bool isOpen = false;
        
        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        public void OnEffectEnable(SRPEffect effect)
        {
            if (false == isOpen)
            {
                return;
            }

            // Passes null for the actor render so one already stored on the item is kept.
            OnEnable(effect.gameObject, effect, null);
        }

        public void OnEffectDisable(SRPEffect effect)
        {
            if (false == isOpen)
            {
                return;
            }
            
            OnDisable(effect.gameObject);
        }

        public void OnEffectDestroy(SRPEffect effect)
        {
            if (false == isOpen)
            {
                return;
            }
            
            OnDestroy(effect.gameObject);
        }

        public void OnActorRenderEnable(IActorRender actorRender)
        {
            if (false == isOpen)
            {
                return;
            }
            
            OnEnable(actorRender.GetGameObject(), null, actorRender);
        }

        public void OnActorRenderDisable(IActorRender actorRender)
        {
            if (false == isOpen)
            {
                return;
            }
            
            OnDisable(actorRender.GetGameObject());
        }
        
        public void OnActorRenderDestroy(IActorRender actorRender)
        {
            if (false == isOpen)
            {
                return;
            }
            
            OnDestroy(actorRender.GetGameObject());
        }

        private void OnEnable(GameObject go, SRPEffect effect, IActorRender actorRender)
        {
            // The first enable of an object takes an item from the pool.
            if (false == goDic.TryGetValue(go, out var goItem))
            {
                goItem = goItemPool.Get();
                goItem.go = go;
                goDic.Add(go, goItem);
            }
            // Only non-null sources are stored, so an object reached through both hooks keeps
            // both.
            if (null != effect)
            {
                goItem.effect = effect;
            }

            if (null != actorRender)
            {
                goItem.actorRender = actorRender;
            }
            
            // An enable while already active restarts the timer from now.
            goItem.isActive = true;
            goItem.lastEnableTime = SRPTime.GetFrameTime();
        }

        private void OnDisable(GameObject go)
        {
            if (false == goDic.TryGetValue(go, out var goItem))
            {
                return;
            }

            // Without this check a second disable would add the same interval twice.
            if (false == goItem.isActive)
            {
                return;
            }

            goItem.isActive = false;
            // Looks up the names while the object still exists; once assetName is set, later calls
            // skip the lookup.
            TryCalcAbAssetName(goItem);
            goItem.totalActiveTime += SRPTime.GetFrameTime() - goItem.lastEnableTime;
        }

        private void OnDestroy(GameObject go)
        {
            if (false == goDic.TryGetValue(go, out var goItem))
            {
                return;
            }

            // An object destroyed while active is first closed at the current frame time.
            if (goItem.isActive)
            {
                goItem.isActive = false;
                goItem.totalActiveTime += SRPTime.GetFrameTime() - goItem.lastEnableTime;
            }
            
            CalcSkins(goItem);

            // Removed from the dictionary before release, so the cleared item is no longer
            // reachable through it.
            goDic.Remove(go);
            goItemPool.Release(goItem);
        }

        private void TryCalcAbAssetName(GoItem goItem)
        {
            if (null == goItem.go)
            {
                return;
            }

            // Stops once an asset name is known; a failed lookup leaves both names empty, so it is
            // tried again on the next call.
            if (false == string.IsNullOrEmpty(goItem.assetName))
            {
                return;
            }
            
            if (false == GameObjects.TryGetGoAbAssetName(goItem.go, out var abName, out string assetName))
            {
                return;
            }

            goItem.abName = abName;
            goItem.assetName = assetName;
        }
        
        private void CalcSkins(GoItem goItem)
        {
            if (null == goItem.go)
            {
                return;
            }

            TryCalcAbAssetName(goItem);
            
            // For example, bundle "hero" and asset "a.prefab" give the key "hero#a.prefab", which
            // Report splits back on '#'.
            string goName = string.Empty;
            if (false == string.IsNullOrEmpty(goItem.assetName))
            {
                goName = string.Format("{0}#{1}", goItem.abName, goItem.assetName);
            }
            else
            {
                goName = goItem.go.name;
            }
            
            // Pooled list, released at the end of the method.
            var skinnedMeshRenderers = ListPool<SkinnedMeshRenderer>.Get();
            GetSkinnedMeshRenderers(goItem, skinnedMeshRenderers);

            int index = 0;
            for (int i = 0; i < skinnedMeshRenderers.Count; i++)
            {
                var skinnedMeshRenderer = skinnedMeshRenderers[i];

                if (false == skinRecordsDic.TryGetValue(goName, out var innerSkinRecordList))
                {
                    innerSkinRecordList = new List<SkinRecordItem>();
                    skinRecordsDic.Add(goName, innerSkinRecordList);
                }

                SkinRecordItem skinRecordItem = null;
                // Records are matched by position: the i-th renderer updates the i-th record of
                // the key. A record is created, and named after the renderer, only when the list
                // is too short.
                if (index >= innerSkinRecordList.Count)
                {
                    skinRecordItem = new SkinRecordItem();
                    skinRecordItem.name = skinnedMeshRenderer.name;
                    innerSkinRecordList.Add(skinRecordItem);
                }

                skinRecordItem = innerSkinRecordList[index];
                index++;

                var mesh = skinnedMeshRenderer.sharedMesh;
                if (null != skinnedMeshRenderer.sharedMesh)
                {
                    string meshName = skinnedMeshRenderer.sharedMesh.name;
                    skinRecordItem.meshName = meshName;
                    // The mesh-name suffix picks the LOD column, so one record can gather all
                    // three levels from different objects with the same key. The count is submesh
                    // 0's index count divided by 3; for example, 3,600 indices give 1,200
                    // triangles.
                    if (meshName.EndsWith("_lod1"))
                    {
                        skinRecordItem.triangleCountLod1 = (int) mesh.GetIndexCount(0) / 3;
                    }
                    else if (meshName.EndsWith("_lod2"))
                    {
                        skinRecordItem.triangleCountLod2 = (int) mesh.GetIndexCount(0) / 3;
                    }
                    else
                    {
                        skinRecordItem.triangleCount = (int) mesh.GetIndexCount(0) / 3;
                    }
                }

                // The active time gathered since the last call is added here; it is cleared after
                // the loop so a later call for the same item only adds newer time.
                skinRecordItem.totalActiveTime += goItem.totalActiveTime;
            }
            
            goItem.totalActiveTime = 0f;
            ListPool<SkinnedMeshRenderer>.Release(skinnedMeshRenderers);
        }
        
        private void GetSkinnedMeshRenderers(GoItem goItem, List<SkinnedMeshRenderer> skinnedMeshRenderers)
        {
            if (null != goItem.effect)
            {
                // Only the culling renderers of the effect that are skinned are taken.
                foreach (var item in goItem.effect.cullingRendererList)
                {
                    if (item.renderer is SkinnedMeshRenderer skinnedMeshRenderer)
                    {
                        skinnedMeshRenderers.Add(item.renderer as SkinnedMeshRenderer);
                    }
                }
            }

            if (null != goItem.actorRender)
            {
                // Actor renders supply their skinned renderers directly; when both sources are
                // set, both are added.
                var items = goItem.actorRender.GetSkinnedMeshRenderers();
                for (int i = 0; i < items.Length; i++)
                {
                    skinnedMeshRenderers.Add(items[i]);
                }
            }
        }

        private void Report(Action<bool, string> callback = null)
        {
            // An active object gets its time up to now and restarts its timer, so a later disable
            // does not count that time again.
            foreach (var item in goDic)
            {
                var goItem = item.Value;
                if (goItem.isActive)
                {
                    goItem.totalActiveTime += SRPTime.GetFrameTime() - goItem.lastEnableTime;
                    goItem.lastEnableTime = SRPTime.GetFrameTime();
                }
                
                // Moves each tracked object's time into records without removing the object.
                CalcSkins(goItem);
            }
            
            string fileName = string.Format("{0}_skin.csv", WebGLProfiles.GetTitle());
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append("power, abName, assetName, skinName, meshName, totalActiveTime(s), triangleCount, triangleCountLod1, triangleCountLod2\n");
            foreach (var item in skinRecordsDic)
            {
                string goName = item.Key;

                foreach (var innerItem in item.Value)
                {
                    // Total time rounded to a whole number, used both as the time column and in
                    // the score.
                    double flag = System.Math.Round(innerItem.totalActiveTime,  0);
                    string[] words = goName.Split("#");
                    string abName = "-";
                    string asset = goName;
                    // Only keys that split into exactly two parts are read as bundle and asset;
                    // other keys become the asset with "-" for the bundle.
                    if (words.Length == 2)
                    {
                        abName = words[0];
                        asset = words[1];
                    }

                    // Clone and prefab suffixes are dropped here, and _lod suffixes are dropped
                    // from the mesh name below, so LOD variants show one name.
                    asset = asset.Replace("(Clone)", "").Replace(".prefab", "");
                    
                    var meshName = string.IsNullOrEmpty(innerItem.meshName) ? "-" : innerItem.meshName;
                    meshName = meshName.Replace("_lod1", "").Replace("_lod2", "");

                    string tricount = innerItem.triangleCount == 0 ? "-" : innerItem.triangleCount.ToString();
                    string tricountlod1 = innerItem.triangleCountLod1 == 0 ? "-" : innerItem.triangleCountLod1.ToString();
                    string tricountlod2 = innerItem.triangleCountLod2 == 0 ? "-" : innerItem.triangleCountLod2.ToString();

                    // The score uses the largest count of the three LOD levels.
                    int tcount = Mathf.Max(Mathf.Max(innerItem.triangleCount, innerItem.triangleCountLod1), innerItem.triangleCountLod2);
                    // The score is 0.8 per 60 time units plus 0.2 per 1000 triangles. For example,
                    // 120 and 5,000 triangles give 1.6 + 1.0 = 2.6, written as "2.6".
                    double cost = (flag/60.0f * 0.8f) + (tcount/1000.0f*0.2f);
                    string fcost = cost.ToString("0.0");
                    
                    fileContent.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}\n", 
                        fcost, abName, asset, innerItem.name, meshName, flag, 
                        tricount, tricountlod1, tricountlod2);
                }
            }

            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, fileContent.ToString(), "application/csv", callback);
        }

        /// <summary>
        /// Uploads the CSV, then appends this profile's section to the shared text before passing
        /// on the upload result.
        /// </summary>
        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((isSucc, info) =>
            {
                AnalyzeReport(stringBuilder);
                callBack.Invoke(isSucc, info);
            });
        }

        void AnalyzeReport(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("【WebGLSkinProfile】");
            stringBuilder.AppendLine("待完善");
        }
    }
}
