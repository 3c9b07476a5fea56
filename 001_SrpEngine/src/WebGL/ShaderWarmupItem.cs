/*
 * Loads a shader variant collection and a grouping asset from an asset bundle, maps each listed
 * shader to a warm-up material from the same bundle, and then warms those shaders up a few at a
 * time across frames. The constructor first builds the group-to-material map and then flattens it
 * into a queue in a fixed group order. Update does nothing until StartWarmup or WamrupAll has been
 * called. After that it drains the queue from the front whenever the start delay or interval has
 * passed, and stops each frame once a real-time budget is used up. The callback given to WamrupAll
 * runs once, when the queue becomes empty.
 */
using SrpEngine.Modules;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;

namespace SrpEngine.WebGL
{
    public class ShaderWarmupItem
    {
        /// <summary>
        /// Filled only by CalcMaterialsDic. A group with no materials has no key, and AddWaitWarmup
        /// skips it.
        /// </summary>
        private Dictionary<ShaderWarmupSetting.ShaderGroup, List<Material>> materialsDic = new Dictionary<ShaderWarmupSetting.ShaderGroup, List<Material>>();
        private ShaderVariantCollection collection = null;
        /// <summary>
        /// Queue of materials still to warm. The front entry is removed after each attempt, whether
        /// it succeeded, failed or was skipped.
        /// </summary>
        private List<Material> waitList = new List<Material>();
        /// <summary>
        /// Holds the names of shaders already warmed, so several materials that resolve to one
        /// shader cause only one WarmupShaderFromCollection call.
        /// </summary>
        private HashSet<string> warmupedSet = new HashSet<string>();
        private bool isWarmuping = false;
        public bool IsWarmuping => isWarmuping;
        private Action warmupAllCallback = null;
        private string collectionName;       
        private string warmupSettingName;
        /// <summary>
        /// Measured in seconds of real time, because Update compares it with realtimeSinceStartup
        /// differences. The constructor argument always overwrites this default.
        /// </summary>
        private float singleFrameTime = 0.3f; // 单帧初始化Shader最大允许占用时间
        private int totalVariantCount = 0;
        private float nextWarmupTime = 0f;
        /// <summary>
        /// Set by StartWarmup; Update adds it to the frame time after each batch.
        /// </summary>
        private float warmupTimeInterval = 0f; // Shader之间的间隔时间

        public ShaderWarmupItem(AssetBundle ab, string collectionName, string warmupSettingName, float singleFrameTime)
        {
            this.collectionName = collectionName;
            this.warmupSettingName = warmupSettingName;
            this.singleFrameTime = singleFrameTime;
            // The order matters: CalcWaitWarmUpList reads materialsDic, so the map must be built
            // first.
            this.CalcMaterialsDic(ab);
            this.CalcWaitWarmUpList();
            WebGLLoginLog.LogStep(string.Format("[ShaderWarmup] 等待Warmup的Shader数:{0}，变种数:{1}", waitList.Count, totalVariantCount));
        }

        /// <summary>
        /// Does not reset collection or nextWarmupTime. After Clear the queue is empty, so
        /// IsAllWamupComplete is true and StartWarmup does nothing.
        /// </summary>
        public void Clear()
        {
            materialsDic.Clear();
            waitList.Clear();
            warmupedSet.Clear();
            isWarmuping = false;
            warmupAllCallback = null;
            totalVariantCount = 0;
        }

        /// <summary>
        /// 获取Group -> 所有材质球
        /// </summary>
        private void CalcMaterialsDic(AssetBundle ab)
        {
            // Can be null if the bundle lacks the asset. In that case InternalWarmup logs a
            // failure for every queued material.
            collection = ab.LoadAsset<ShaderVariantCollection>(collectionName);

            // 获取分组相关信息
            var warmupSetting = ab.LoadAsset<ShaderWarmupSetting>(warmupSettingName);
            // Without the setting asset the map stays empty, totalVariantCount stays 0 and nothing
            // is queued.
            if (!warmupSetting)
            {
                return;
            }
            Dictionary<string, ShaderWarmupSetting.ShaderGroup> groupsDic = new Dictionary<string, ShaderWarmupSetting.ShaderGroup>();
            foreach (var groupItem in warmupSetting.materialGroups)
            {
                // Dictionary.Add throws if two entries in materialGroups share a name.
                groupsDic.Add(groupItem.name, groupItem.group);
            }

            // 获取:组->材质球
            Dictionary<string, Material> tmpMatDic = new Dictionary<string, Material>();
            foreach (var item in warmupSetting.shaderVariants)
            {
                // Counts every variant entry, including repeats of one shader and entries whose
                // material is missing, so it counts entries rather than distinct shaders.
                totalVariantCount++;
                //  Role/X1101B_30_role_body/body_main => 材质球文件名 w_role_x1101b_30_role_body_body_main
                // Shader名称 => 材质球文件名
                string materialName = string.Format("w_{0}", item.shaderName.ToLower().Replace("/", "_"));
                // A shader listed with several variants yields one material, and later entries
                // only add to the count. A material that failed to load is never stored, so
                // repeated entries retry the load and log again.
                if (tmpMatDic.TryGetValue(materialName, out Material mat))
                    continue;

                // 从AB中加载材质球                
                mat = ab.LoadAsset<Material>(string.Format("{0}.mat", materialName));
                if (null == mat)
                {
                    WebGLLoginLog.LogStep(string.Format("[ShaderWarmup] CalcMaterialsDic, 找不到对应的材质球, 将烘焙失败!  {0}", materialName));
                    continue;
                }
                tmpMatDic.Add(materialName, mat);

                // 分组
                if (!groupsDic.TryGetValue(materialName, out ShaderWarmupSetting.ShaderGroup group))
                {
                    group = ShaderWarmupSetting.ShaderGroup.Other;
                }

                // Group中增加材质球
                if (!materialsDic.TryGetValue(group, out List<Material> groupMats))
                {
                    groupMats = new List<Material>();
                    materialsDic.Add(group, groupMats);
                }
                groupMats.Add(mat);
            }
        }

        /// <summary>
        /// The queue order is Other, RolePhong, RolePbr, MapPhong, MapPbr, Effect, which is not the
        /// enum's declaration order. Within a group, materials keep the order in which their
        /// shaders first appear in shaderVariants.
        /// </summary>
        private void CalcWaitWarmUpList()
        {
            // 优先级先后循序
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.Other);
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.RolePhong);
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.RolePbr);
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.MapPhong);
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.MapPbr);
            AddWaitWarmup(ShaderWarmupSetting.ShaderGroup.Effect);
        }

        private void AddWaitWarmup(ShaderWarmupSetting.ShaderGroup group)
        {
            // 存在对应分组的材质球列表
            if (!materialsDic.TryGetValue(group, out List<Material> mats))
            {
                return;
            }

            // 加入
            foreach (Material mat in mats)
            {
                waitList.Add(mat);
            }
        }

        /// <summary>
        /// 开始烘焙
        /// </summary>
        /// <param name="delay">延迟多少时间开始烘焙</param>
        public void StartWarmup(float delay=0.01f, float interval=0.2f)
        {
            // Refused while already running or when nothing is queued, so a second call made while
            // running leaves the first call's delay and interval in place.
            if (IsWarmuping || this.IsAllWamupComplete())
            {
                return;
            }
            WebGLLoginLog.LogStep("[ShaderWarmup] StartWarmup");
            // Uses the same clock that Update compares against before it processes anything.
            nextWarmupTime = SRPTime.GetFrameTime() + delay;
            warmupTimeInterval = interval;
            isWarmuping = true;
        }

        public void StopWarmup()
        {
            if (!IsWarmuping)
            {
                return;
            }
            WebGLLoginLog.LogStep("[ShaderWarmup] StopWarmup");
            isWarmuping = false;
        }

        /// <summary>
        /// Stopping first makes the zero delay and 0.01 interval take effect even if warmup was
        /// already running. If the queue is already empty, StartWarmup returns early and the
        /// callback runs right here.
        /// </summary>
        public void WamrupAll(Action callback)
        {
            this.StopWarmup();
            this.StartWarmup(0, 0.01f);
            warmupAllCallback = callback;
            if (IsAllWamupComplete())
            {
                OnWarmupAllComplete();
            }
        }

        public bool IsAllWamupComplete()
        {
            return waitList.Count <= 0;
        }

        public void Update()
        {
            if (!IsWarmuping || waitList.Count <= 0)
            {
                return;
            }

            // 延时时间未到
            if (SRPTime.GetFrameTime() < nextWarmupTime)
            {
                return;
            }

            // Real time is used for the budget because it keeps advancing inside this loop.
            float startTime = Time.realtimeSinceStartup;
            // At least one material is processed per call, even if it alone exceeds the budget.
            // For example, with singleFrameTime 0.3 and 0.2 s per warmup, the loop continues at
            // 0.2 s elapsed and breaks after the second material, at 0.4 s.
            while (waitList.Count > 0)
            {
                InternalWarmup(waitList[0]);
                // Removed whatever the outcome, so a material that failed is not retried.
                waitList.RemoveAt(0);
                // Fires inside the loop on the last removal; the loop then ends because the count
                // is 0.
                if (IsAllWamupComplete())
                {
                    OnWarmupAllComplete();
                }

                // 单帧占用时间过长
                if (Time.realtimeSinceStartup - startTime >= singleFrameTime)
                {
                    break;
                }
            }
            // The next batch waits the full interval even when this one stopped on the budget.
            // isWarmuping stays true after completion, but the empty queue makes Update return
            // early.
            nextWarmupTime = SRPTime.GetFrameTime() + warmupTimeInterval;
        }

        private void InternalWarmup(Material material)
        {
            // Unity's object truth test also treats destroyed objects as missing. The log shows
            // only whether collection and material are null, so a missing shader logs two false
            // values.
            if (!collection || !material || !material.shader)
            {
                WebGLLoginLog.LogStep(string.Format("[ShaderWarmup] InternalWarmup Fail,  {0} {1}", collection==null, material==null));
                return;
            }
            var shader = material.shader;
            // Deduplicated by name, so a second material using an already warmed shader is dropped
            // from the queue without a call.
            if (warmupedSet.Contains(shader.name))
            {
                return;
            }
            warmupedSet.Add(shader.name);

            float startTime = Time.realtimeSinceStartup;
            ShaderWarmupSetup setup = new ShaderWarmupSetup();
            // 自定义顶点数据流
            var list = new List<VertexAttributeDescriptor>()
            {
                new VertexAttributeDescriptor(VertexAttribute.Position, VertexAttributeFormat.Float32, 4, 0), 
                new VertexAttributeDescriptor(VertexAttribute.TexCoord0, VertexAttributeFormat.Float32, 2, 1), 
                new VertexAttributeDescriptor(VertexAttribute.TexCoord1, VertexAttributeFormat.Float32, 2, 1), 
                new VertexAttributeDescriptor(VertexAttribute.Normal, VertexAttributeFormat.SInt16, 4, 1), 
                new VertexAttributeDescriptor(VertexAttribute.Tangent, VertexAttributeFormat.SInt16, 4, 1), 
                new VertexAttributeDescriptor(VertexAttribute.Color, VertexAttributeFormat.UNorm8, 4, 1)
            };
            // Position is read from stream 0 and the other five attributes from stream 1, so every
            // shader warmed here gets this one vertex layout.
            setup.vdecl = list.ToArray();
            // Prewarms the variants of this shader that are contained in the collection.
            UnityEngine.Experimental.Rendering.ShaderWarmup.WarmupShaderFromCollection(collection, shader, setup);

            // Includes the time spent building the vertex layout as well as the warmup call.
            float costTime = Time.realtimeSinceStartup - startTime;
            WebGLLoginLog.LogStep(string.Format("[ShaderWarmup] InternalWarmup Succ {0}, {1}, costTime={2}", material.name, shader.name, costTime));
        }

        private void OnWarmupAllComplete()
        {
            WebGLLoginLog.LogStep("[ShaderWarmup] 所有Shader烘焙完成");
            // Cleared after it runs so that it fires only once per WamrupAll.
            if (null != warmupAllCallback)
            {
                warmupAllCallback();
                warmupAllCallback = null;
            }
        }
    }
}
