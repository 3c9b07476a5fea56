/*
 * Editor asset listing alias atlases, each with a collection switch, a role-level cap and a sprite
 * list kept free of duplicates. Each item pairs its serialized list with a HashSet built on first
 * use, so lookups are fast and AddSprite and RemoveSprite keep both in step. IsCopySprite decides
 * by atlas name, and for the main UI atlas also by path, whether a sprite is copied directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SrpEngine.WebGL
{
    [CreateAssetMenu(menuName = "SrpEngine/WebGL/WebGLAliasAtlasData")]
    public class WebGLAliasAtlasData : ScriptableObject
    {
        //新手期资源
        [Tooltip("新手期的资源")]
        public List<AliasAtlasItem> aliasAtlasList = new List<AliasAtlasItem>();

        [System.Serializable]
        public class AliasAtlasItem
        {
            public string aliasAtlasName;           //混淆图集名字
            [Tooltip("是否开启收集")]
            public bool isUseCollect;               //是否开启收集
            [Tooltip("只收集该等级内的")]
            public int xinshouRoleLevel = 100;      //只收集该等级内的
            public List<Sprite> spriteList = new List<Sprite>();    //不能重复添加

            /// <summary>
            /// Not serialized by Unity, so it starts null after loading and is rebuilt from the
            /// list.
            /// </summary>
            private HashSet<Sprite> spriteSet;
            void TryInitialize()
            {
                // Rebuilds when the set is missing or empty, the list is empty, or the counts
                // differ. For example, list [A, A, B] gives set {A, B}, count 2 against 3, so the
                // list is rebuilt with two entries in set order.
                if (spriteSet == null 
                || spriteSet.Count <= 0
                || spriteList.Count <= 0 
                || spriteSet.Count != spriteList.Count)
                {
                    spriteSet = new HashSet<Sprite>(spriteList);
                    //重新生成list，防止list里面存在相同的sprite
                    if (spriteList.Count != spriteSet.Count)
                        spriteList = new List<Sprite>(spriteSet);
                }
            }

            public bool AddSprite(Sprite sprite, bool isCopy)
            {
                TryInitialize();
                // Adding to both keeps the counts equal, so the next call does not trigger a
                // rebuild.
                if (!spriteSet.Contains(sprite))
                {
                    spriteSet.Add(sprite);
                    spriteList.Add(sprite);
                    return true;
                }
                return false;
            }
            public bool RemoveSprite(Sprite sprite)
            {
                TryInitialize();
                if (spriteSet.Contains(sprite))
                {
                    spriteSet.Remove(sprite);
                    spriteList.Remove(sprite);
                    return true;
                }
                return false;
            }
            public bool IsExistsSprite(Sprite sprite)
            {
                TryInitialize();
                return spriteSet.Contains(sprite);
            }
            
            public bool IsCopySprite(string srcPath)
            {
                TryInitialize();

                //不会过主图的图集一律直接复制
                if (aliasAtlasName == WebGLAliasAtlas.aliasAtlasName_Login || aliasAtlasName == WebGLAliasAtlas.aliasAtlasName_Xinshou0)
                {
                    return true;
                }
                if (aliasAtlasName == WebGLAliasAtlas.aliasAtlasName_MainUITask)
                    return true;
                // For this atlas, a path under Assets/Game/UIs/View/main_ui/ returns false, and
                // any other path returns true.
                if (aliasAtlasName == WebGLAliasAtlas.aliasAtlasName_MainUI
                    && !srcPath.StartsWith("Assets/Game/UIs/View/main_ui/"))
                {
                    return true;
                }
                
                return false;
            }
        }
    }
}
