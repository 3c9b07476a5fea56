using System;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace SrpEngine.LOD
{
    public class SceneLodMeshPool
    {
        Modules.IAssetLoader assetLoader;
        public void SetAssetLoder(Modules.IAssetLoader assetLoader)
        {
            this.assetLoader = assetLoader;
        }

        Dictionary<int, List<Mesh>> lookup = new Dictionary<int, List<Mesh>>();
        Type TypeOfMesh = typeof(Mesh);
        Dictionary<int, int> loadingSessions = new Dictionary<int, int>();

        public void Disopse(){
            foreach(var list in lookup.Values){
                for(int i = 0; i < list.Count; i++){
                    var mesh = list[i];
                    if(null != mesh){
                        assetLoader.ReleaseObject(mesh);
                    }
                }
            }
            lookup.Clear();

            foreach(var session in loadingSessions.Values){
                assetLoader.StopLoad(session);
            }
            loadingSessions.Clear();
        }

        int offsetLevel = 0;
        public void ReleaseMesh(int offsetLevel)
        {
            this.offsetLevel = offsetLevel;
            //遍历整个字典
            foreach (var meshLevels in lookup.Values)
            {
                ReleaseMesh(meshLevels);
            }
        }
        private void ReleaseMesh(List<Mesh> list)
        {

            int levelCount = list.Count;
            for (int i = 0; i < levelCount; i++)
            {
                var mesh = list[i];
                if (null != mesh && ShouldRelease(levelCount, i))
                {
                    assetLoader.ReleaseObject(mesh);
                }
            }
        }

        private bool ShouldRelease(int levelCount, int level)
        {
            //只有一级，什么也不做
            if(levelCount <= 1)
            {
                return false;
            }

            //如果当前偏移值大于0，则偏移方向从前往后
            if (offsetLevel > 0)
            {
                if (level < offsetLevel && level != levelCount - 1)
                {
                    return true;
                }
            }
            else if (offsetLevel < 0)//如果当前偏移层级小于0
            {
                //那么偏移方向从后往前
                if (level >= levelCount + offsetLevel && level != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 取得最合适的mesh
        /// 检查是否存在传入level对应的mesh
        /// 若不存在,则更低一级的mesh资源，但对象本身所希望LOD值(offsetLevel)的mesh
        /// 若连更低级的mesh也不存在，则返回false
        /// </summary>
        /// <returns></returns>
        public bool TryGetMesh(int key,int lodLevel,out Mesh mesh,out int meshLevel)
        {
            mesh = null;
            meshLevel = -1;
            List<Mesh> meshlist;
            if(!lookup.TryGetValue(key,out meshlist))
            {
                return false;
            }
            //优先返回相等LOD
            if(meshlist.Count > lodLevel)
            {
                mesh = meshlist[lodLevel];
                if(null != mesh)
                {
                    meshLevel = lodLevel;
                    return true;
                }
            }
            //如果没有,则查找下一级直接符合要求的，如果没找到可以说接收更高一级的资源
            for (int index = 0; index < meshlist.Count - 1; index++)
            {
                mesh = meshlist[index];
                if (null != mesh)
                {
                    meshLevel = index;
                    return true;
                }
            }
            return false;
        }

        //查找模型
        public void LoadMesh(ref SceneMeshInfo meshInfo, int lodLevel, bool async)
        {
            //越界返回
            if(lodLevel >= meshInfo.lods.Length)
            {
                return;
            }
            //获取对应LOD的资源加载信息
            var meshInfoLod = meshInfo.lods[lodLevel];
            //当前加载资源对资源句柄的key值
            var loadingKey = meshInfoLod.key;
            if(loadingSessions.ContainsKey(loadingKey))
            {
                return;
            }

            //组对象key值
            var key = meshInfo.key;

            bool isCallBack = false;
            Action<UnityEngine.Object> callback = (mesh) =>
            {
                if (null != mesh)
                {
                    isCallBack = true;
                }
                LoadCallBack(mesh as UnityEngine.Mesh, key, lodLevel, loadingKey);
            };

            int session = 0;
            //加载创建资源
            if (async)
            {
                session = assetLoader.LoadObjectAsync(meshInfoLod.bundleName, meshInfoLod.assetName, meshInfoLod.subAssetName, TypeOfMesh, callback);
            }
            else
            {
                session = assetLoader.LoadObject(meshInfoLod.bundleName, meshInfoLod.assetName, meshInfoLod.subAssetName, TypeOfMesh, callback);
            }

            if(!isCallBack)
            {
                loadingSessions.Add(loadingKey, session);
            }
        }
        private void LoadCallBack(Mesh mesh,int key,int level,int loadingKey)
        {
            if(null == mesh)
            {
                return;
            }

            List<Mesh> list;
            if(!lookup.TryGetValue(key, out list))
            {
                list = new List<Mesh>();
                lookup.Add(key, list);
            }
            if(list.Count > level)
            {
                list[level] = mesh;
            }
            else
            {
                for(int i = list.Count; i < level;i++)
                {
                    list.Add(null);
                }
                list.Add(mesh);
            }

            loadingSessions.Remove(loadingKey);
            ReleaseMesh(list);
        }
    }




    //场景数据
    [Serializable,CreateAssetMenu(menuName = "SrpEngine/SceneLODsData", fileName = "SceneLODsData")]
    public class SceneLODsData : ScriptableObject
    {
        //场景内模型列表
        [Tooltip("记录场景内所有带有MeshFilter组件的路径，使用的ChildIndex记录")]
        public List<TransformPath> transformPaths;
        [Tooltip("场景内所有的Mesh资源(包括其LOD资源)")]
        public List<SceneMeshInfo> meshInfos;
        [Tooltip("映射表，因为Mesh资源可以被多个地方引用)")]
        public List<int> indexMap;
        [Tooltip("记录场景内每一个Renderer对应LOD的LightMap数据")]
        public List<SceneLightMapInfo> lightMapInfos;
        [Tooltip("记录场景内LOD模型烘培出来的光照贴图")]
        public List<LightMapTexture> lightMapTextures;
        [Tooltip("记录场景内LOD模型的ScaleInLightMap")]
        public List<LodScaleInLightMaps> lodScaleInLightMaps;

        public SceneMeshInfo GetMeshInfo(int index)
        {
            return meshInfos[indexMap[index]];
        }
    }

    [Serializable]
    public struct SceneMeshInfo
    {
        //组对象key值
        public int key;
        public string orginalGuid;
        public long orginalFileID;
        public int lodCount;//就是lod的个数
        public float cullScreenSize;//裁剪所需要的ScreenSize
        public SceneLODInfo[] lods;

        public int CalculateLodLevel(float screenSize)
        {
            if(lodCount <= 0)
            {
                return 0;
            }

            for (var i = 0; i < lodCount; i++)
            {
                if (lods[i + 1].screenSize <= screenSize)
                {
                    return i;
                }
            }
            return lodCount;
        }
    }

    [Serializable]
    public struct TransformPath
    {
        public List<int> path;

        public int Count{
            get{
                return path.Count;
            }
        }

        public int this[int index]
        {
            get{
                return path[index];
            }
            set
            {
                path[index] = value;
            }
        }

        public void Add(int value)
        {
            path.Add(value);
        }

        public static bool operator ==(TransformPath x, TransformPath y)
        {
            if(x.path.Count != y.path.Count)
            {
                return false;
            }

            for (var i = 0; i < x.path.Count; i++)
            {
                if (x.path[i] != y.path[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator !=(TransformPath x, TransformPath y)
        {
            return !(x == y);
        }
    }
}
