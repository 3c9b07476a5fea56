using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Pool;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Builds Unity materials on demand from a packed binary table and tracks them by reference
    /// count. ReadDataInBuffer must run first, then Initialize with the bundle that holds one
    /// template material per shader. GetSharedMaterial hands out one material per material id, and
    /// GetClonedMaterial and GetSharedKeywordClonedMaterial hand out per-caller copies of it.
    /// Released materials go onto cleanupList, are reset one per Update call, and are then kept in
    /// a per-shader pool for reuse. OnGameStop destroys every material still tracked.
    /// </summary>
    public class MaterialDatas
    {
        /// <summary>
        /// Set by Initialize and cleared by OnGameStop. When false, Update does nothing, and the
        /// id-based getters return null or the empty array.
        /// </summary>
        static bool isInitialized;

        /// <summary>
        /// Each slot holds the int stored after each property name in the name table, indexed by
        /// name index. GetSharedMaterialAttachTextures returns it as the texture's nameId.
        /// </summary>
        static int[] propertyNameStrIdPools;
        static string[] propertyNamePools;
        /// <summary>
        /// Holds Shader.PropertyToID of the name at the same index. PropertyItem.nameIndex is
        /// turned into the id used on materials through this array.
        /// </summary>
        static int[] propertyIdPools;
        /// <summary>
        /// Maps a name to its property id. TryAdd keeps the first entry, so a repeated name adds
        /// nothing.
        /// </summary>
        static Dictionary<string, int> propertyIdDic;

        /// <summary>
        /// Holds the shared four-float values. Color, Vector and ScaleOffset items point here
        /// through float4Index, and Float items keep their value inline.
        /// </summary>
        static Vector4[] float4Pools;

        /// <summary>
        /// Each entry is one list of property values. Material data uses it through
        /// propertiePoolIndex, and each shader's default list is chosen by an index in the shader
        /// table.
        /// </summary>
        static List<PropertyItem[]> propertiesPools;

        /// <summary>
        /// Each entry is the full keyword set written to Material.shaderKeywords, indexed by
        /// MaterialDataItem.keywordIndex.
        /// </summary>
        static List<string[]> keywordsPools;

        static TextureItem[] texturePools;

        /// <summary>
        /// Indexed by shaderIndex. The shader table fills names and default properties, and
        /// Initialize later fills shader, template material and texture name ids.
        /// </summary>
        static ShaderItem[] shaders;

        /// <summary>
        /// Indexed by material id. The public id-based methods accept only ids from 1 to Length -
        /// 1, so slot 0 is never handed out.
        /// </summary>
        static MaterialDataItem[] matDatas;

        /// <summary>
        /// These pooled bookkeeping objects are cleared by their Clear method when released, so an
        /// object taken from a pool starts with zero ids and null references.
        /// </summary>
        static ObjectPool<SharedMaterialItem> sharedMaterialItemObjectPool = new(l => l.Clear());
        static ObjectPool<SharedKeywordCloneMaterialItem> sharedKeywordCloneMaterialItemObjectPool = new(l => l.Clear());
        static ObjectPool<CleanupMaterialItem> cleanuplItemObjectPool = new(l => l.Clear());

        static string[] materialNames;

        /// <summary>
        /// Counts live shared materials, one per distinct id, plus every clone handed out and not
        /// yet released.
        /// </summary>
        static int usingMaterialCount = 0;
        /// <summary>
        /// Counts the materials currently sitting in materialPools, across all shader indices.
        /// </summary>
        static int poolMaterialCount = 0;

        /// <summary>
        /// sharedMaterialIdDic and sharedMaterialDic hold the same item under its id and under its
        /// material. GetSharedMaterial adds to both and ReleaseSharedMaterial removes from both, so
        /// they stay in step.
        /// </summary>
        static Dictionary<int, SharedMaterialItem> sharedMaterialIdDic = new();
        static Dictionary<Material, SharedMaterialItem> sharedMaterialDic = new();
        /// <summary>
        /// Maps each clone to the shared material it was made from. IsCloneMaterial tests
        /// membership here, and TryAddToCleanupList uses it to find the clone's material id.
        /// </summary>
        static Dictionary<Material, Material> clonedSharedMatDic = new();
        /// <summary>
        /// The reverse of clonedSharedMatDic: shared material to its set of clones. The sets come
        /// from CollectionPool and go back to it when the shared material is released.
        /// </summary>
        static Dictionary<Material, HashSet<Material>> sharedClonedsMatDic = new();
        /// <summary>
        /// Keyword, then shared material, then the ref-counted keyword clone. This lets callers
        /// asking for the same keyword on the same shared material receive the same clone.
        /// </summary>
        static Dictionary<string, Dictionary<Material, SharedKeywordCloneMaterialItem>> sharedKeywordClonedMaterialDic = new();
        /// <summary>
        /// Maps a keyword clone back to its item, so release can find its keyword and shared
        /// material from the clone alone.
        /// </summary>
        static Dictionary<Material, SharedKeywordCloneMaterialItem> clonedMaterialShaderKeywordDic = new();

        /// <summary>
        /// Holds released materials waiting to be reset. UpdateCleanupAndToPool takes one item from
        /// the end on each Update.
        /// </summary>
        static List<CleanupMaterialItem> cleanupList = new();
        /// <summary>
        /// Maps a shader index to materials already reset to that shader's defaults. Any material
        /// id that uses the same shader may reuse them.
        /// </summary>
        static Dictionary<int, List<Material>> materialPools = new();

        static Dictionary<int, MaterialAttach.PropertyItem[]> materialAttachTextureDic = new();
        /// <summary>
        /// A single shared zero-length array, returned whenever a material has no textures or the
        /// id is rejected.
        /// </summary>
        private static MaterialAttach.PropertyItem[] emptyAttachTextures = new MaterialAttach.PropertyItem[0];

        /// <summary>
        /// Describes one shader entry. propertyDic holds the default value of each listed property,
        /// keyed by property id, and the pool reset uses it. textureNameIds lists the texture
        /// slots, which are cleared on reset and copied into pooled clones.
        /// </summary>
        private class ShaderItem
        {
            public string name;
            public Dictionary<int, PropertyItem> propertyDic;
            public Shader shader;
            public Material material;
            public int[] textureNameIds;
        }

        /// <summary>
        /// Counts the holders of one shared material. The material stays out of the pool until
        /// refCount falls to zero.
        /// </summary>
        private class SharedMaterialItem
        {
            public int materialId;
            public int refCount;
            public Material material;

            public void Clear()
            {
                this.materialId = 0;
                this.refCount = 0;
                this.material = null;
            }
        }

        /// <summary>
        /// Tracks one keyword clone of a shared material. refCount counts the
        /// GetSharedKeywordClonedMaterial calls not yet matched by a release.
        /// </summary>
        private class SharedKeywordCloneMaterialItem
        {
            public Material sharedMaterial;
            public Material clonedMaterial;
            public string keyword;
            public int refCount;

            public void Clear()
            {
                this.sharedMaterial = null;
                this.clonedMaterial = null;
                this.keyword = string.Empty;
                this.refCount = 0;
            }
        }

        /// <summary>
        /// Records a released material together with the material id it was built from. The id
        /// selects the shader pool the material returns to after reset.
        /// </summary>
        private class CleanupMaterialItem
        {
            public int materialId;
            public Material material;

            public void Clear()
            {
                this.material = null;
                this.materialId = 0;
            }
        }

        /// <summary>
        /// Holds one material definition. The short fields are indices into the pools above, plus
        /// the render queue. textureIndices point into texturePools and are null when the record
        /// lists no textures.
        /// </summary>
        private struct MaterialDataItem
        {
            public short shaderIndex;
            public short keywordIndex;
            public short propertiePoolIndex;
            public short renderQueue;
            public int[] textureIndices;
        }

        /// <summary>
        /// Holds one property value. For Float the number sits in value, and for the other types
        /// float4Index selects a float4Pools entry.
        /// </summary>
        private struct PropertyItem
        {
            public short nameIndex;
            public PropertyType type;
            public float value;
            public short float4Index;
        }

        public enum PropertyType : byte
        {
            Float,
            Color,
            Vector,
            ScaleOffset,
        }

        /// <summary>
        /// Holds one texture binding: a property name index and two ushort ids.
        /// GetSharedMaterialAttachTextures copies them into MaterialAttach items.
        /// </summary>
        private struct TextureItem
        {
            public short nameIndex;
            public ushort guidStrId;
            public ushort guidStrIdLod1;
        }

        /// <summary>
        /// Must run after ReadDataInBuffer, because it walks the shaders array built there. The
        /// asset name is the shader name with "/" replaced by "_", lowercased, plus ".mat"; for
        /// example "Custom/Lit" gives "custom_lit.mat".
        /// </summary>
        public static void Initialize(AssetBundle ab)
        {
            isInitialized = true;
            for (int i = 0; i < shaders.Length; i++)
            {
                var item = shaders[i];
                var matName = string.Format("{0}.mat", item.name.Replace("/", "_").ToLower());
                var mat = ab.LoadAsset<Material>(matName);
                // A missing asset is logged and skipped, which leaves that shader entry without a
                // shader, template material or texture ids.
                if (null == mat)
                {
                    Debug.LogErrorFormat("[MaterialDatas] Initialize失败， 找不到对应的材质球，{0}, {1}", i, matName);
                    continue;
                }
                item.shader = mat.shader;
                item.textureNameIds = mat.GetTexturePropertyNameIDs();
                item.material = mat;
            }
        }

        /// <summary>
        /// Tears down in this order: template materials, shared materials in use, clones in use,
        /// pending cleanups, then pooled materials. After this, isInitialized is false until
        /// Initialize runs again.
        /// </summary>
        public static void OnGameStop()
        {
            if (!isInitialized) return;
            isInitialized = false;

            usingMaterialCount = 0;
            poolMaterialCount = 0;

            sharedMaterialDic.Clear();
            sharedClonedsMatDic.Clear();
            materialAttachTextureDic.Clear();
            sharedKeywordClonedMaterialDic.Clear();
            clonedMaterialShaderKeywordDic.Clear();

            // 销毁Shader对应的材质球
            for (int i = 0; i < shaders.Length; i++)
            {
                var shader = shaders[i];
                // The template materials come from the asset bundle, so DestroyImmediate needs
                // allowDestroyingAssets set to true to remove them.
                UnityEngine.Object.DestroyImmediate(shader.material, true);
            }

            // 销毁使用中的共享材质球，引用归0的共享材质球已放到cleanupList中
            foreach (var pair in sharedMaterialIdDic)
            {
                var sharedMatItem = pair.Value;
                if (sharedMatItem == null || null == sharedMatItem.material) continue;
                UnityEngine.Object.DestroyImmediate(sharedMatItem.material, true);
            }
            sharedMaterialIdDic.Clear();

            // 销毁克隆材质球， 正常来说克隆材质球会在使用中释放，放到cleanupList中， 只需要销毁使用中的数据
            foreach (var pair in clonedSharedMatDic)
            {
                var cloneMat = pair.Key;
                if (null == cloneMat) continue;
                UnityEngine.Object.DestroyImmediate(cloneMat, true);
            }
            clonedSharedMatDic.Clear();

            // 销毁在清理中的材质球
            foreach (var pair in cleanupList)
            {
                if (null == pair.material) continue;
                UnityEngine.Object.DestroyImmediate(pair.material, true);
            }

            // 销毁池子中的材质球
            foreach (var pair in materialPools)
            {
                var matPool = pair.Value;
                for (int i = 0; i < matPool.Count; i++)
                {
                    if (null == matPool[i]) continue;
                    UnityEngine.Object.DestroyImmediate(matPool[i], true);
                }
            }
            cleanupList.Clear();
            materialPools.Clear();
        }

        /// <summary>
        /// Advances the cleanup queue by at most one material per call, which spreads the reset
        /// work over frames.
        /// </summary>
        public static void Update()
        {
            if (!isInitialized) return;
            UpdateCleanupAndToPool();
        }

        /// <summary>
        /// The buffer starts with an int count of tables, followed by that many (offset, size) int
        /// pairs. Each offset is relative to the end of this header. With 7 tables the header is 4
        /// + 7 * 8 = 60 bytes, so table data starts at offset + 60.
        /// </summary>
        public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
        {
            int index = offset;
            int headCount = System.BitConverter.ToInt32(buffer, offset);
            index += sizeof(int);
            int headEndIndex = index + headCount * (sizeof(int) + sizeof(int));
            // A wrong count is only logged. The loop still reads headCount pairs and dispatches
            // only the indices 0 to 6 that it knows.
            if (headCount != 7)
            {
                Debug.LogErrorFormat("[MaterialDatas] ReadDataInBuffer, Error!, headCount数量不对，{0}", headCount);
            }
            // Table order matters. Table 5 (shaders) reads propertiesPools from table 2 and
            // propertyIdPools from table 0, so both must already be filled when index 5 is
            // reached.
            for (int i = 0; i < headCount; i++)
            {
                int tableOffset = System.BitConverter.ToInt32(buffer, index);
                index += sizeof(int);
                int tableSize = System.BitConverter.ToInt32(buffer, index);
                index += sizeof(int);
                if (i == 0)
                {
                    UnSerializePropertieNamePools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 1)
                {
                    UnSerializeFloat4Pools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 2)
                {
                    UnSerializePropertiesPools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 3)
                {
                    UnSerializeTexturesPools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 4)
                {
                    UnSerializeKeywordsPools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 5)
                {
                    UnSerializeShaderNamePools(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
                if (i == 6)
                {
                    UnSerializeMaterialData(buffer, headEndIndex + tableOffset, tableSize);
                    continue;
                }
            }
        }

        /// <summary>
        /// Reads an int count, then for each entry a short byte length, the name bytes and an int
        /// id. The three arrays are filled in parallel so that one name index works in all of them.
        /// </summary>
        private static void UnSerializePropertieNamePools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            propertyNameStrIdPools = new int[count];
            propertyNamePools = new string[count];
            propertyIdPools = new int[count];
            propertyIdDic = new();

            for (int i = 0; i < count; i++)
            {
                var nameByteLength = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                // Encoding.Default turns the bytes into text, so the name must be stored in that
                // encoding for Shader.PropertyToID to match the shader's names.
                string name = System.Text.Encoding.Default.GetString(buffer, dataIndex, nameByteLength);
                dataIndex += nameByteLength;
                int nameStrId = BitConverter.ToInt32(buffer, dataIndex);
                dataIndex += 4;

                int propId = Shader.PropertyToID(name);

                propertyNameStrIdPools[i] = nameStrId;
                propertyNamePools[i] = name;
                propertyIdPools[i] = propId;
                propertyIdDic.TryAdd(name, propId);
            }
        }

        /// <summary>
        /// Reads an int count, then four consecutive singles per entry in x, y, z, w order, so each
        /// entry takes 16 bytes.
        /// </summary>
        private static void UnSerializeFloat4Pools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            float4Pools = new Vector4[count];
            for (int i = 0; i < count; i++)
            {
                float x = BitConverter.ToSingle(buffer, dataIndex);
                dataIndex += 4;
                float y = BitConverter.ToSingle(buffer, dataIndex);
                dataIndex += 4;
                float z = BitConverter.ToSingle(buffer, dataIndex);
                dataIndex += 4;
                float w = BitConverter.ToSingle(buffer, dataIndex);
                dataIndex += 4;
                float4Pools[i] = new Vector4(x, y, z, w);
            }
        }

        /// <summary>
        /// Reads an int count of lists. Each list has a short item count followed by items of short
        /// name index, byte type and a 4-byte payload.
        /// </summary>
        private static void UnSerializePropertiesPools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            propertiesPools = new List<PropertyItem[]>(count);
            for (int i = 0; i < count; i++)
            {
                short itemCount = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;

                var propItems = new PropertyItem[itemCount];
                propertiesPools.Add(propItems);

                for (int j = 0; j < itemCount; j++)
                {
                    var nameIndex = BitConverter.ToInt16(buffer, dataIndex);
                    dataIndex += 2;

                    var type = (PropertyType)buffer[dataIndex];
                    dataIndex += 1;

                    float f = 0f;
                    short float4Index = 0;
                    // The payload always takes 4 bytes. For Float it is read as a single, and
                    // otherwise it is read as an int and narrowed to a short index into
                    // float4Pools.
                    if (type == PropertyType.Float)
                    {
                        f = BitConverter.ToSingle(buffer, dataIndex);
                    }
                    else
                    {
                        float4Index = (short)BitConverter.ToInt32(buffer, dataIndex);
                    }
                    dataIndex += 4;

                    propItems[j] = new PropertyItem()
                    {
                        nameIndex = nameIndex,
                        type = type,
                        value = f,
                        float4Index = float4Index,
                    };
                }
            }
        }

        /// <summary>
        /// Reads an int count, then three 2-byte fields per texture, so each entry takes 6 bytes.
        /// </summary>
        private static void UnSerializeTexturesPools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            texturePools = new TextureItem[count];
            for (int i = 0; i < count; i++)
            {
                var nameIndex = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                var guidStrId = BitConverter.ToUInt16(buffer, dataIndex);
                dataIndex += 2;
                var guidStrIdLod1 = BitConverter.ToUInt16(buffer, dataIndex);
                dataIndex += 2;

                texturePools[i] = new TextureItem()
                {
                    nameIndex = nameIndex,
                    guidStrId = guidStrId,
                    guidStrIdLod1 = guidStrIdLod1
                };
            }
        }

        /// <summary>
        /// Each entry is a single length-prefixed string. An empty string becomes an empty keyword
        /// array, so SetMaterialData then clears every keyword.
        /// </summary>
        private static void UnSerializeKeywordsPools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            keywordsPools = new List<string[]>(count);
            for (int i = 0; i < count; i++)
            {
                short keywordCharByteLength = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                string keywordChar = System.Text.Encoding.Default.GetString(buffer, dataIndex, keywordCharByteLength);
                dataIndex += keywordCharByteLength;
                if (string.IsNullOrEmpty(keywordChar))
                {
                    keywordsPools.Add(new string[0]);
                    continue;
                }
                // Splitting on one space keeps empty parts: "A B" gives ["A", "B"], but "A  B"
                // gives ["A", "", "B"].
                string[] keywordItems = keywordChar.Split(" ", StringSplitOptions.None);
                keywordsPools.Add(keywordItems);
            }
        }

        /// <summary>
        /// Each entry is a length-prefixed shader name followed by a short index into
        /// propertiesPools. That list becomes the shader's default values, keyed by property id.
        /// </summary>
        private static void UnSerializeShaderNamePools(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            shaders = new ShaderItem[count];
            for (int i = 0; i < count; i++)
            {
                short nameByteLength = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                string name = System.Text.Encoding.Default.GetString(buffer, dataIndex, nameByteLength);
                dataIndex += nameByteLength;
                short propIndex = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;

                var shaderItem = new ShaderItem();
                shaderItem.name = name;
                shaderItem.propertyDic = new Dictionary<int, PropertyItem>();
                foreach (var item in propertiesPools[propIndex])
                {
                    // Dictionary.Add throws if two items in one list map to the same property id.
                    shaderItem.propertyDic.Add(propertyIdPools[item.nameIndex], item);
                }
                shaders[i] = shaderItem;
            }
        }

        /// <summary>
        /// Each record is four shorts (shader, property list, keyword list, render queue), then a
        /// byte texture count and that many ushort texture indices. A record therefore lists at
        /// most 255 textures.
        /// </summary>
        private static void UnSerializeMaterialData(byte[] buffer, int offset, int size)
        {
            int dataIndex = offset;
            int count = BitConverter.ToInt32(buffer, dataIndex);
            dataIndex += 4;
            matDatas = new MaterialDataItem[count];

            for (int i = 0; i < count; i++)
            {
                short shaderIndex = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                short propertyIndex = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                short keywordIndex = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                short renderQueue = BitConverter.ToInt16(buffer, dataIndex);
                dataIndex += 2;
                int textureCount = buffer[dataIndex];
                dataIndex += 1;
                // Records with no textures keep null here, and GetSharedMaterialAttachTextures
                // tests for that null.
                int[] textureIndices = null;
                if (textureCount > 0)
                {
                    textureIndices = new int[textureCount];
                    for (int j = 0; j < textureCount; j++)
                    {
                        textureIndices[j] = BitConverter.ToUInt16(buffer, dataIndex);
                        dataIndex += 2;
                    }
                }

                matDatas[i] = new MaterialDataItem()
                {
                    shaderIndex = shaderIndex,
                    propertiePoolIndex = propertyIndex,
                    keywordIndex = keywordIndex,
                    renderQueue = renderQueue,
                    textureIndices = textureIndices
                };
            }
        }

        public static int GetUsingMaterialCount()
        {
            return usingMaterialCount;
        }

        public static int GetMaterialPoolCount()
        {
            return poolMaterialCount;
        }

        /// <summary>
        /// Ids are checked the same way as in GetSharedMaterial. For each texture index the method
        /// builds a MaterialAttach item from texturePools, takes nameId from propertyNameStrIdPools
        /// rather than the shader property id, and copies both ushort ids.
        /// </summary>
        public static MaterialAttach.PropertyItem[] GetSharedMaterialAttachTextures(int materialId)
        {
            if (!isInitialized || materialId <= 0 || materialId >= matDatas.Length) return emptyAttachTextures;

            var matData = matDatas[materialId];
            if (null == matData.textureIndices) return emptyAttachTextures;
            if (!materialAttachTextureDic.TryGetValue(materialId, out MaterialAttach.PropertyItem[] textures))
            {
                textures = new MaterialAttach.PropertyItem[matData.textureIndices.Length];
                for (int i = 0; i < matData.textureIndices.Length; i++)
                {
                    var texItem = texturePools[matData.textureIndices[i]];
                    var propItem = new MaterialAttach.PropertyItem();
                    propItem.nameId = propertyNameStrIdPools[texItem.nameIndex];
                    propItem.assetGuidStrId = texItem.guidStrId;
                    propItem.assetGuidStrIdLod1 = texItem.guidStrIdLod1;
                    textures[i] = propItem;
                }
            }
            return textures;
        }

        /// <summary>
        /// When the id is already live, only the count rises and the same instance comes back.
        /// Otherwise a pooled material of the same shader is reused, or a new one is made from the
        /// shader.
        /// </summary>
        public static Material GetSharedMaterial(int materialId)
        {
            if (!isInitialized || materialId <= 0 || materialId >= matDatas.Length) return null;

            if (sharedMaterialIdDic.TryGetValue(materialId, out SharedMaterialItem sharedMatItem))
            {
                // The count is raised before the null check, so a call that returns a destroyed
                // material still counts as a holder.
                sharedMatItem.refCount++;
                if (null == sharedMatItem.material)
                {
                    WebGLLogs.LogError(WebGLLogType.Error_One, "[MaterialDatas] GetMaterial Error, BigBug!!!! 材质球被其他地方非法释放");
                }
                return sharedMatItem.material;
            }

            var matData = matDatas[materialId];
            var shaderItem = shaders[matData.shaderIndex];
            sharedMatItem = sharedMaterialItemObjectPool.Get();
            var material = TryGetMatInPool(matData.shaderIndex);
            if (null == material)
            {
                material = new Material(shaderItem.shader);
            }

            // A pooled material keeps the reset defaults of its shader. SetMaterialData then
            // writes this record's render queue, keywords and listed values over them.
            SetMaterialData(material, matData);

            sharedMatItem.materialId = materialId;
            sharedMatItem.material = material;
            sharedMatItem.refCount = 1;
            sharedMaterialIdDic.Add(materialId, sharedMatItem);
            sharedMaterialDic.Add(sharedMatItem.material, sharedMatItem);

            usingMaterialCount++;

            return material;
        }

        /// <summary>
        /// Each call lowers the count by one. At zero the material leaves both shared maps, its
        /// clones are dropped from the clone maps, and the material is queued for reset and
        /// pooling.
        /// </summary>
        public static void ReleaseSharedMaterial(int materialId)
        {
            if (!isInitialized || materialId <= 0 || materialId >= matDatas.Length) return;

            if (!sharedMaterialIdDic.TryGetValue(materialId, out SharedMaterialItem sharedMatItem))
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, $"[MaterialData] ReleaseSharedMaterial BigBug!!! 释放的材质球不是通过MaterialData创建: {materialId}");
                return;
            }

            sharedMatItem.refCount -= 1;
            Material mat = sharedMatItem.material;

            if (sharedMatItem.refCount > 0) return;

            // A count below zero means more releases than gets. It is logged and returns without
            // touching the maps again.
            if (sharedMatItem.refCount < 0)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, $"[MaterialDatas] ReleaseMaterial Error, BigBug!!!! 引用计数小于0, {mat.name}");
                return;
            }

            usingMaterialCount--;

            // This has to run before sharedMaterialDic.Remove, because TryAddToCleanupList finds
            // the material id through that map.
            bool canResetProperty = TryAddToCleanupList(mat, true);
            sharedMaterialDic.Remove(mat);
            sharedMaterialIdDic.Remove(materialId);

            // 共享材质球内存在克隆材质球， 需要释放掉， 克隆材质球调用Destroy销毁
            if (sharedClonedsMatDic.TryGetValue(mat, out HashSet<Material> clonedList))
            {
                sharedClonedsMatDic.Remove(mat);
                foreach (var item in clonedList)
                {
                    clonedSharedMatDic.Remove(item);
                }
                CollectionPool<HashSet<Material>, Material>.Release(clonedList);
            }

            // 重置材质球属性错误，强制释放调
            if (!canResetProperty)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, $"[MaterialDatas] ReleaseMaterial, 重置属性失败，直接释放: {materialId}, {mat.name}");
                UnityEngine.Object.DestroyImmediate(mat, true);
            }

            sharedMaterialItemObjectPool.Release(sharedMatItem);
        }

        /// <summary>
        /// Takes the most recently pooled material for the shader, if any, and lowers the pool
        /// count to match.
        /// </summary>
        static Material TryGetMatInPool(int shaderIndex)
        {
            if (!isInitialized) return null;

            var matPool = GetMaterialPoolList(shaderIndex);
            if (matPool.Count <= 0) return null;

            var material = matPool[^1];
            matPool.RemoveAt(matPool.Count - 1);
            poolMaterialCount--;

            return material;
        }

        /// <summary>
        /// 判断材质球是否克隆材质球，
        /// 克隆材质球指通过MaterialData.GetCloneMaterial/GetSharedKeywordClonedMaterial 创建的材质球
        /// 克隆的材质球必须通过MaterialData.ReleaseClonedMaterial/MaterialData.ReleaseSharedKeywordClonedMaterial 销毁
        /// </summary>
        /// <param name="material">材质球</param>
        /// <returns>true 克隆材质球， false, 非克隆材质球</returns>
        public static bool IsCloneMaterial(Material material)
        {
            return clonedSharedMatDic.ContainsKey(material);
        }

        /// <summary>
        /// 获取共享材质球，开指定的Keyword
        /// </summary>
        /// <param name="material">材质球，必须是通过MaterialData.GetSharedMaterial 创建的材质球</param>
        /// <param name="keyword">开启的Keyword名字</param>
        /// <returns>克隆材质球</returns>
        public static Material GetSharedKeywordClonedMaterial(Material material, string keyword)
        {
            if (null == material) return null;

            if (IsCloneMaterial(material))
            {
                Debug.LogErrorFormat("[MaterialData] GetSharedKeywordClonedMaterial BigBug!!! 提供的材质球必须是共享材质球 {0}", material.name);
                return null;
            }

            if (!sharedKeywordClonedMaterialDic.TryGetValue(keyword, out Dictionary<Material, SharedKeywordCloneMaterialItem> keywordDic))
            {
                keywordDic = new Dictionary<Material, SharedKeywordCloneMaterialItem>();
                sharedKeywordClonedMaterialDic.Add(keyword, keywordDic);
            }

            if (!keywordDic.TryGetValue(material, out SharedKeywordCloneMaterialItem item))
            {
                item = sharedKeywordCloneMaterialItemObjectPool.Get();
                item.keyword = keyword;
                item.sharedMaterial = material;
                item.clonedMaterial = GetClonedMaterial(material);
                item.clonedMaterial.EnableKeyword(keyword);

                keywordDic.Add(material, item);
                // TryAdd fails only if this clone already belongs to another keyword entry; that
                // case is logged.
                if (!clonedMaterialShaderKeywordDic.TryAdd(item.clonedMaterial, item))
                {
                    Debug.LogErrorFormat("[MaterialData] GetSharedKeywordClonedMaterial BigBug!!！clonedMaterialShaderKeywordDic数据混乱: {0}", item.clonedMaterial.name);
                }
            }
            item.refCount++;
            return item.clonedMaterial;
        }

        /// <summary>
        /// 释放从MaterialData中创建的共享材质球克隆后的克隆材质球
        /// </summary>
        /// <param name="clonedMaterial">材质球，必须是通过MaterialData.GetSharedKeywordClonedMaterial 创建的材质球</param>
        public static void ReleaseSharedKeywordClonedMaterial(Material clonedMaterial)
        {
            if (null == clonedMaterial)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, "[MaterialData] ReleaseSharedKeywordClonedMaterial BigBug!!! 克隆材质球已被其他地方非法释放");
                return;
            }

            // A clone not tracked here, for example one already fully released, is logged and
            // passed on to ReleaseClonedMaterial, which handles untracked materials itself.
            if (!clonedMaterialShaderKeywordDic.TryGetValue(clonedMaterial, out SharedKeywordCloneMaterialItem item))
            {
                Debug.LogErrorFormat("[MaterialData] ReleaseSharedKeywordClonedMaterial BigBug!!！释放的材质球不是通过GetSharedKeywordClonedMaterial创建或重复释放: {0}", clonedMaterial.name);
                ReleaseClonedMaterial(clonedMaterial);
                return;
            }

            item.refCount--;
            if (item.refCount > 0) return;

            // 引用为零，释放掉
            clonedMaterialShaderKeywordDic.Remove(clonedMaterial);
            if (sharedKeywordClonedMaterialDic.TryGetValue(item.keyword, out Dictionary<Material, SharedKeywordCloneMaterialItem> item2))
            {
                item2.Remove(item.sharedMaterial);
                sharedKeywordCloneMaterialItemObjectPool.Release(item);
            }

            ReleaseClonedMaterial(clonedMaterial);
        }

        /// <summary>
        /// 获取共享材质球的克隆材质球
        /// </summary>
        /// <param name="material">材质球，必须是通过MaterialData.GetSharedMaterial 创建的材质球</param>
        /// <returns>克隆材质球</returns>
        public static Material GetClonedMaterial(Material material)
        {
            if (null == material) return null;

            if (IsCloneMaterial(material))
            {
                return material;
            }

            Material clonedMaterial = null;
            if (!sharedMaterialDic.TryGetValue(material, out var matItem))
            {
                Debug.LogErrorFormat("[MaterialData] GetCloneMaterial BigBug!!! 提供的材质球不是通过MaterialData创建, {0}", material.name);
                return null;
            }

            var matData = matDatas[matItem.materialId];
            // The pool is searched by the shared material's shader index, so the copy can reuse
            // any released material of that shader.
            clonedMaterial = TryGetMatInPool(matData.shaderIndex);
            bool hasPool = null != clonedMaterial;
            if (!hasPool)
            {
                // A fresh copy made from the shared material already carries its textures. A
                // pooled material had its textures cleared on reset, so hasPool decides whether
                // they are copied back.
                clonedMaterial = new Material(matItem.material);

            }
            SetMaterialData(clonedMaterial, matData);

            if (hasPool)
            {
                UpdateCloneMaterialTexture(clonedMaterial, material, matData.shaderIndex);
            }

            usingMaterialCount++;

            // Each clone is recorded both ways, clone to shared and shared to clones, so that
            // releasing either side can find the other.
            clonedSharedMatDic.Add(clonedMaterial, material);
            if (!sharedClonedsMatDic.TryGetValue(material, out HashSet<Material> materialList))
            {
                materialList = CollectionPool<HashSet<Material>, Material>.Get();
                sharedClonedsMatDic.Add(material, materialList);
            }
            materialList.Add(clonedMaterial);

            return clonedMaterial;
        }

        /// <summary>
        /// 释放从MaterialData中创建的共享材质球克隆后的克隆材质球
        /// </summary>
        /// <param name="clonedMaterial">材质球，必须是通过MaterialData.GetClonedMaterial 创建的材质球</param>
        public static void ReleaseClonedMaterial(Material clonedMaterial)
        {
            if (null == clonedMaterial)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, "[MaterialData] ReleaseClonedMaterial BigBug!!! 克隆材质球已被其他地方非法释放");
                return;
            }

            if (!clonedSharedMatDic.TryGetValue(clonedMaterial, out var sharedMaterial))
            {
                Debug.LogErrorFormat("[MaterialData] ReleaseClonedMaterial BigBug!!！释放的材质球不是通过GetCloneMaterial创建或重复释放1");
                UnityEngine.Object.DestroyImmediate(clonedMaterial, true);
                return;
            }
            if (!sharedClonedsMatDic.TryGetValue(sharedMaterial, out HashSet<Material> materials))
            {
                Debug.LogErrorFormat("[MaterialData] ReleaseClonedMaterial BigBug!!！释放的材质球不是通过GetCloneMaterial创建或重复释放2");
                UnityEngine.Object.DestroyImmediate(clonedMaterial, true);
                return;
            }

            usingMaterialCount--;

            // This runs before the clone leaves clonedSharedMatDic, because TryAddToCleanupList
            // finds the shared material, and through it the material id, from that map.
            var canResetProp = TryAddToCleanupList(clonedMaterial, false);

            clonedSharedMatDic.Remove(clonedMaterial);
            materials.Remove(clonedMaterial);

            if (!canResetProp)
            {
                WebGLLogs.LogError(WebGLLogType.Error_One, $"[MaterialDatas] ReleaseClonedMaterial, 重置属性失败，直接释放: {clonedMaterial.name}");
                UnityEngine.Object.DestroyImmediate(clonedMaterial, true);
            }
        }


        /// <summary>
        /// Returns false when the material has no clone set, or when every clone in its set has
        /// been released.
        /// </summary>
        public static bool IsExistClonedMaterial(Material sharedMaterial)
        {
            if (!sharedClonedsMatDic.TryGetValue(sharedMaterial, out var materialList)) return false;
            return materialList.Count > 0;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so clones from earlier calls stay in
        /// place.
        /// </summary>
        public static void TryGetClonedMaterials(Material sharedMaterial, List<Material> materials)
        {
            if (!sharedClonedsMatDic.TryGetValue(sharedMaterial, out var materialList)) return;
            foreach (var item in materialList)
            {
                materials.Add(item);
            }
        }

        /// <summary>
        /// Writes render queue, keywords and each listed property onto the material. ScaleOffset
        /// splits one vector, so (2, 2, 0.5, 0) sets scale (2, 2) and offset (0.5, 0).
        /// </summary>
        static void SetMaterialData(Material material, MaterialDataItem data)
        {
            material.renderQueue = data.renderQueue;
            // The whole keyword set is replaced, so keywords left on a pooled material from
            // earlier use are removed.
            material.shaderKeywords = keywordsPools[data.keywordIndex];
            var properties = propertiesPools[data.propertiePoolIndex];
            foreach (var item in properties)
            {
                var nameId = propertyIdPools[item.nameIndex];
                if (item.type == PropertyType.Float)
                {
                    material.SetFloat(nameId, item.value);
                    continue;
                }
                if (item.type == PropertyType.Color)
                {
                    material.SetColor(nameId, float4Pools[item.float4Index]);
                    continue;
                }
                if (item.type == PropertyType.Vector)
                {
                    material.SetVector(nameId, float4Pools[item.float4Index]);
                    continue;
                }
                if (item.type == PropertyType.ScaleOffset)
                {
                    var v = float4Pools[item.float4Index];
                    material.SetTextureScale(nameId, new Vector2(v.x, v.y));
                    material.SetTextureOffset(nameId, new Vector2(v.z, v.w));
                    continue;
                }
            }
        }

        /// <summary>
        /// Copies each non-null texture, with its scale and offset, from the shared material into a
        /// pooled clone. Slots that are null on the shared material keep the null left by the
        /// reset.
        /// </summary>
        static void UpdateCloneMaterialTexture(Material clonedMaterial, Material sharedMaterial, int shaderIndex)
        {
            var textureNameIds = shaders[shaderIndex].textureNameIds;
            foreach (var item in textureNameIds)
            {
                var texture = sharedMaterial.GetTexture(item);
                if (null != texture)
                {
                    clonedMaterial.SetTexture(item, texture);
                    clonedMaterial.SetTextureScale(item, sharedMaterial.GetTextureScale(item));
                    clonedMaterial.SetTextureOffset(item, sharedMaterial.GetTextureOffset(item));
                }
            }
        }

        /// <summary>
        /// For a clone, the shared material is found through clonedSharedMatDic first, so the
        /// queued id is always a shared material's id. Returns false when either lookup fails, and
        /// nothing is queued then.
        /// </summary>
        static bool TryAddToCleanupList(Material material, bool isSharedMaterial)
        {
            var mat = material;
            if (!isSharedMaterial && !clonedSharedMatDic.TryGetValue(material, out mat))
            {
                Debug.LogErrorFormat("[MaterialData] TryResumeMaterialData BigBug!!!，找不到对应的共享材质球{0}, {1}", material.name, isSharedMaterial);
                return false;
            }

            if (!sharedMaterialDic.TryGetValue(mat, out var matItem))
            {
                Debug.LogErrorFormat("[MaterialData] TryResumeMaterialData BigBug!!!，找不到对应的数据{0}, {1}", material.name, isSharedMaterial);
                return false;
            }

            int materialId = matItem.materialId;
            var cleanupItem = cleanuplItemObjectPool.Get();
            cleanupItem.material = material;
            cleanupItem.materialId = materialId;
            cleanupList.Add(cleanupItem);
            return true;
        }

        /// <summary>
        /// Handles one item per call, taking the last one added. A material that is already
        /// destroyed is dropped.
        /// </summary>
        static void UpdateCleanupAndToPool()
        {
            if (cleanupList.Count <= 0) return;

            var cleanupItem = cleanupList[^1];
            cleanupList.RemoveAt(cleanupList.Count - 1);

            var mat = cleanupItem.material;
            if (null == mat) return;

            var matData = matDatas[cleanupItem.materialId];
            var shaderIndex = matData.shaderIndex;
            var shader = shaders[shaderIndex];
            var matPool = GetMaterialPoolList(shaderIndex);
            // At most 1000 materials are kept per shader index; beyond that the released material
            // is destroyed.
            if (matPool.Count >= 1000)
            {
                UnityEngine.Object.DestroyImmediate(mat, true);
                return;
            }


            // 还原属性
            foreach (var pair in shader.propertyDic)
            {
                var nameId = pair.Key;
                var pItem = pair.Value;
                if (pItem.type == PropertyType.Float)
                {
                    mat.SetFloat(nameId, pItem.value);
                    continue;
                }
                if (pItem.type == PropertyType.Color)
                {
                    mat.SetColor(nameId, float4Pools[pItem.float4Index]);
                    continue;
                }
                if (pItem.type == PropertyType.Vector)
                {
                    mat.SetVector(nameId, float4Pools[pItem.float4Index]);
                    continue;
                }
            }

            // 重置纹理
            foreach (var item in shader.textureNameIds)
            {
                mat.SetTexture(item, null);
                mat.SetTextureScale(item, Vector2.one);
                mat.SetTextureOffset(item, Vector2.zero);
            }

            matPool.Add(mat);
            cleanuplItemObjectPool.Release(cleanupItem);
            poolMaterialCount++;
        }

        /// <summary>
        /// Creates an empty list the first time a shader index is asked for, so the result is never
        /// null.
        /// </summary>
        static List<Material> GetMaterialPoolList(int shaderIndex)
        {
            if (!materialPools.TryGetValue(shaderIndex, out var matPool))
            {
                matPool = new List<Material>();
                materialPools.Add(shaderIndex, matPool);
            }
            return matPool;
        }


        /// <summary>
        /// 由于UI材质球创建开销很小，直接创建
        /// </summary>
        public static Material GetClonedMaterialForUI(Material material)
        {
            if (material == null) return null;
            return new Material(material);
        }

        /// <summary>
        /// Destroys the copy immediately and does nothing for null; the material is not pooled.
        /// </summary>
        public static void ReleaseClonedMaterialForUI(Material clonedMaterial)
        {
            if (clonedMaterial == null)
            {
                return;
            }

            UnityEngine.Object.DestroyImmediate(clonedMaterial, true);
        }

        /// <summary>
        /// Logs as an error, with the frame count from SRPTime in brackets before the message.
        /// </summary>
        private static void DebugLog(string info)
        {
            Debug.LogErrorFormat($"【{SrpEngine.Modules.SRPTime.GetFrameCount()}】{info} ");
        }
    }
}
