/*
 * Keeps a list of active material effects for a set of renderers and pushes them onto cloned
 * materials. The public Set methods build typed key/value shader parameters for one effect and
 * call AddPostEffect or DelPostEffect. Those methods edit postEffectInfos and then rerun
 * UpdatePostEffectParams over every renderer in renderList. While any effect is active, each
 * renderer draws with a clone from MaterialMgr. When the list empties, shared materials are
 * restored only if the previous pass had effects on. Get fetches the helper and chooses whether
 * child renderers are included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YYPostEffectHelper : MonoBehaviour
{
    /// <summary>
    /// Cached renderer set. It is built on the first read of renderList and dropped by
    /// SetApplyChildren, so it is rebuilt with the new scope.
    /// </summary>
    private List<Renderer> _renderList;
    /// <summary>
    /// True when the last UpdatePostEffectParams ran with at least one effect. The restore branch
    /// uses it so shared materials are put back only after effects were on.
    /// </summary>
    private bool _keywordEnable;
    private bool isApplyChildren = true;
    /// <summary>
    /// Holds at most one entry per PostEffectType, because AddPostEffect removes any earlier entry
    /// of the same type before adding.
    /// </summary>
    private List<YYPostEffectHelper.PostEffectInfo> postEffectInfos = new List<YYPostEffectHelper.PostEffectInfo>();

    public List<Renderer> renderList
    {
        get
        {
            // Built once. With isApplyChildren false the list holds only this object's own
            // Renderer, which may be null; null entries are skipped during updates. The true
            // argument also collects renderers on inactive children.
            if (null == this._renderList)
            {
                this._renderList = new List<Renderer>();
                if (!this.isApplyChildren)
                {
                    this._renderList.Add(base.GetComponent<Renderer>());
                }
                else
                {
                    this._renderList.AddRange(base.GetComponentsInChildren<Renderer>(true));
                }
            }
            return this._renderList;
        }
        set { this._renderList = value; }
    }

    /// <summary>
    /// Does nothing when no effect is active, so a clean object never gets a restore pass.
    /// </summary>
    public void ClearAllPostEffect()
    {
        if (postEffectInfos.Count > 0)
        {
            postEffectInfos.Clear();
            UpdatePostEffectParams(false);
        }
    }

    /// <summary>
    /// Reapplies the current types and parameters but passes false, so alpha blend settings are not
    /// written again; values written earlier stay on the material.
    /// </summary>
    public void RefreshPostEffect()
    {
        if (postEffectInfos.Count > 0)
        {
            UpdatePostEffectParams(false);
        }
    }

    public void SetIsGray(bool isGray)
    {
        if (isGray)
            AddPostEffect(PostEffectType.NormalGray);
        else
            DelPostEffect(PostEffectType.NormalGray);
    }

    /// <summary>
    /// The color is stored as a Vector4 through Unity's implicit Color conversion, and intensity
    /// and fresnel as floats. Calling again with true replaces the earlier values.
    /// </summary>
    public void SetIsBingDong(bool isBinDongColor, Color color, float rimIntensity, float rimFresnel)
    {
        if (isBinDongColor)
        {
            var postEffectParams = new Dictionary<Type, object> {
                        {  typeof(Vector4), new List<MaterialParam<Vector4>>{
                                new MaterialParam<Vector4>{key = "_RimBingDongColor", value = color}
                                
                            } },
                        {  typeof(float), new List<MaterialParam<float>>{
                                new MaterialParam<float>{key = "_RimBingDongIntensity", value = rimIntensity},
                                new MaterialParam<float>{key = "_RimBingDongFresnel", value = rimFresnel}
                            } }};
            AddPostEffect(YYPostEffectHelper.PostEffectType.Rim, postEffectParams: postEffectParams);
        }
        else
        {
            DelPostEffect(YYPostEffectHelper.PostEffectType.Rim);
        }
    }

    public void SetIsMultiColor(bool isMultiColor, Color color)
    {
        if (isMultiColor)
        {
            var postEffectParams = new Dictionary<Type, object> {
                        {  typeof(Vector4), new List<MaterialParam<Vector4>>{
                                new MaterialParam<Vector4>{key = "_PostEffectParam", value = color}
                            } }
                        };
            AddPostEffect(YYPostEffectHelper.PostEffectType.MultiColor, postEffectParams: postEffectParams);
        }
        else
        {
            DelPostEffect(YYPostEffectHelper.PostEffectType.MultiColor);
        }
    }

    /// <summary>
    /// This is the only setter that takes the alpha blend path in UpdatePostEffectParams. When
    /// postEffectParam is omitted, _ClipRect is set to the zero vector.
    /// </summary>
    public void SetIsCircleMask(bool isEnabled, Vector4 postEffectParam = default(Vector4))
    {
        if (isEnabled)
        {
            var postEffectParams = new Dictionary<Type, object> {
                        {  typeof(Vector4), new List<MaterialParam<Vector4>>{
                                new MaterialParam<Vector4>{key = "_ClipRect", value = postEffectParam}
                            } }
                        };
            AddPostEffect(YYPostEffectHelper.PostEffectType.ClipCircleAndRect, true, postEffectParams);
        }
        else
        {
            DelPostEffect(YYPostEffectHelper.PostEffectType.ClipCircleAndRect);
        }
    }

    /// <summary>
    /// Drops the cache, and the next read of renderList rebuilds it. While effects are on, the
    /// renderers that leave the scope get their shared materials back; no other update runs here.
    /// </summary>
    public void SetApplyChildren(bool isApplyChildren)
    {
        if (this.isApplyChildren != isApplyChildren)
        {
            if (null != this._renderList)
            {
                if (this._keywordEnable && !isApplyChildren)
                {
                    foreach (var render in this._renderList)
                    {
                        if (render != base.GetComponent<Renderer>()) MaterialMgr.Instance.ResumeSharedMaterials(render);
                    }
                }
                this._renderList = null;
            }
            this.isApplyChildren = isApplyChildren;
        }
    }

    /// <summary>
    /// Applies isApplyChildren on every call, so passing a value different from the last one
    /// discards the cached renderer list.
    /// </summary>
    public static YYPostEffectHelper Get(GameObject target, bool isApplyChildren = true)
    {
        var helper = target.GetOrAddComponent<YYPostEffectHelper>();
        helper.SetApplyChildren(isApplyChildren);
        return helper;
    }

    /// <summary>
    /// Removing before adding keeps each type unique and moves it to the end of the list. That
    /// position decides which type UpdatePostEffectParams writes last.
    /// </summary>
    private void AddPostEffect(PostEffectType postEffectType, bool enableAlphaBlend = false, Dictionary<Type, object> postEffectParams = null)
    {
        postEffectInfos.RemoveAll(match: (YYPostEffectHelper.PostEffectInfo match) => { return match.postEffectType == postEffectType; });
        postEffectInfos.Add(new PostEffectInfo { postEffectType = postEffectType, postEffectParams = postEffectParams });
        UpdatePostEffectParams(enableAlphaBlend);
    }

    private void DelPostEffect(PostEffectType postEffectType)
    {
        // The material update runs only when an entry of that type was actually removed.
        if (postEffectInfos.RemoveAll(match: (YYPostEffectHelper.PostEffectInfo match) => { return match.postEffectType == postEffectType; }) > 0)
        {
            UpdatePostEffectParams(false, postEffectType == PostEffectType.ClipCircleAndRect);
        }
    }

    /// <summary>
    /// Role and hair shaders keep the effect type in the y component of a shared vector instead of
    /// their own int property. A material with no shader counts as not a role material.
    /// </summary>
    bool IsRoleMaterial(Material material)
    {
        if (null == material.shader) return false;
        var shaderName = material.shader.name;
        return shaderName == OptimizeShaderKeywordAsset.roleShaderName || shaderName == OptimizeShaderKeywordAsset.hairShaderName;
    }

    /// <summary>
    /// One shader property name and the value to set on it.
    /// </summary>
    struct MaterialParam<T>
    {
        public string key;
        public T value;
    }

    private void UpdatePostEffectParams(bool enableAlphaBlend, bool disableAlphaBlend = false)
    {
        // For every renderer, an active list writes effects onto its cloned material. An empty
        // list takes the restore branch instead.
        var enabled = postEffectInfos.Count > 0;
        for (int i = 0; i < this.renderList.Count; i++)
        {
            var render = this.renderList[i];
            if (null == render) continue;


            if (enabled)
            {
                var mat = MaterialMgr.Instance.GetClonedMaterial(render);
                // Renderers for which MaterialMgr returns no material are left untouched.
                if (null == mat) continue;
                // Alpha blend is written only when the calling add passes true. Later updates
                // leave queue and blend values as they are, until removing the circle mask puts
                // back the shared material's.
                if (enableAlphaBlend)
                {
                    mat.renderQueue = 3000;//半透Pass
                    mat.SetFloat("_SrcBlend", (float)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    mat.SetFloat("_DstBlend", (float)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                }
                else if (disableAlphaBlend)
                {
                    var sharedMat = MaterialMgr.Instance.GetSharedMaterial(render);
                    mat.renderQueue = sharedMat.renderQueue;
                    mat.SetFloat("_SrcBlend", sharedMat.GetFloat("_SrcBlend"));
                    mat.SetFloat("_DstBlend", sharedMat.GetFloat("_DstBlend"));
                }
                // Materials without _PostEffectType receive neither the type nor any parameters,
                // though they still hold the clone.
                if (mat.HasProperty("_PostEffectType"))
                {
                    bool isRoleMaterial = IsRoleMaterial(mat);
                    // Each entry writes its type in turn, so the type left on the material is the
                    // last entry's. For example, gray (2) then Rim (16) leaves 16. The parameters
                    // of every entry are all applied.
                    for (int j = 0; j < postEffectInfos.Count; j++)
                    {
                        //材质属性
                        var postEffectType = (int)postEffectInfos[j].postEffectType;
                        if (isRoleMaterial)
                        {
                            var vec = mat.GetVector(OptimizeShaderKeywordAsset.hairRolePostEffectID);
                            vec.y = postEffectType;
                            mat.SetVector(OptimizeShaderKeywordAsset.hairRolePostEffectID, vec);
                        }
                        else
                        {
                            mat.SetInt(OptimizeShaderKeywordAsset.postEffectTypeID, (int)postEffectInfos[j].postEffectType);
                        }


                        //材质参数
                        var postEffectParams = postEffectInfos[j].postEffectParams;
                        if (null != postEffectParams)
                        {
                            foreach (var item in postEffectParams)
                            {
                                // The dictionary key must match the list's element type, or the
                                // cast throws InvalidCastException. Keys other than Vector4, float
                                // and Color are ignored.
                                if (item.Key == typeof(Vector4))
                                {
                                    var paramList = (List<MaterialParam<Vector4>>)item.Value;
                                    for (int k = 0; k < paramList.Count; k++)
                                    {
                                        mat.SetVector(paramList[k].key, paramList[k].value);
                                    }
                                }
                                else if (item.Key == typeof(float))
                                {
                                    var paramList = (List<MaterialParam<float>>)item.Value;
                                    for (int k = 0; k < paramList.Count; k++)
                                    {
                                        mat.SetFloat(paramList[k].key, paramList[k].value);
                                    }
                                }
                                else if (item.Key == typeof(Color))
                                {
                                    var paramList = (List<MaterialParam<Color>>)item.Value;
                                    for (int k = 0; k < paramList.Count; k++)
                                    {
                                        mat.SetColor(paramList[k].key, paramList[k].value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //恢复克隆的材质
                if (this._keywordEnable)
                {
                    MaterialMgr.Instance.ResumeSharedMaterials(render);
                }
            }
        }
        // Recorded after the loop so every renderer in this pass reads the previous state.
        this._keywordEnable = enabled;
    }

    /// <summary>
    /// Power-of-two values written to the material as plain ints: NormalGray = 2, MultiColor = 4,
    /// Rim = 16, ClipCircleAndRect = 2048.
    /// </summary>
    enum PostEffectType : int
    {
        None = 0,
        NormalGray = 1 << 1,
        MultiColor = 1 << 2,
        Dissolve = 1 << 3,
        Rim = 1 << 4,
        ClipRect = 1 << 6,
        ClipCircleAndRect = 1 << 11,
    }

    /// <summary>
    /// One active effect and its parameters. postEffectParams is null for gray, which sets only the
    /// type.
    /// </summary>
    struct PostEffectInfo
    {
        public PostEffectType postEffectType;
        public Dictionary<System.Type, object> postEffectParams;
    }
}
