/*
 * Loads a prefab from an asset bundle through GameObjects.Create, parents it under this transform
 * and keeps its handle in goItemId. Enabling schedules the load after delayTime through
 * SRPScheduler. Disabling, destroying, scene optimisation or a change of asset releases the handle
 * and clears loadedGo and isGoLoaded. The m_disable, isDisableEffect and isForceRendereringOff
 * flags all block DoUpdateAttachObj. A post-effect helper is created only when an effect is
 * switched on, and it is refreshed after each load.
 */
using LuaInterface;
using SrpEngine.Modules;
using SrpEngine.WebGL;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SrpEngine;

namespace Game
{
    /// <summary>
    /// Effect的挂载，会动态加载预制并挂载
    /// </summary>
    [ExecuteInEditMode]
    public class GameObjectAttach : MonoBehaviour,IGameObjectAttach
    {
        /// <summary>
        /// These ids are turned into names through StringPool only in asset-bundle mode, and only
        /// when both are greater than 0.
        /// </summary>
        public int bundleNameStrId = 0;
        public int assetNameStrId = 0;
        /// <summary>
        /// Passed as the delay to SRPScheduler.Instance.Delay before each load scheduled by
        /// UpdateAttachObj.
        /// </summary>
        public float delayTime = 0;
        private bool isDisableEffect = false;
        /// <summary>
        /// When set, nothing is scheduled on Weixin or mobile-web WebGL.
        /// </summary>
        public bool hideInWx = false;

        private string bundleName = string.Empty;
        private string assetName = string.Empty;

        /// <summary>
        /// Stays -1 unless SetIsSceneOptimize supplies a level. It is handed to the loaded object's
        /// SRPEffect.
        /// </summary>
        private int effectOverrideQualityLevel = -1;

        /// <summary>
        /// A value of 0 means no object is held. Any previous handle is released before each new
        /// Create.
        /// </summary>
        private int goItemId = 0;
        private bool isDataReaded = false;

        /// <summary>
        /// A one-shot callback set by ChangeAsset. OnLoadComplete clears it before invoking it.
        /// </summary>
        private Action<int, GameObject> callback = null;

        /// <summary>
        /// When false, OnEnable does not load until StartLoad is called.
        /// </summary>
        public bool isAutoEnable = true;

        /// <summary>
        /// Runs at most once, and only in asset-bundle mode. The setters call it before assigning,
        /// so the serialized ids can never overwrite a name set later.
        /// </summary>
        private void TryReadData()
        {
            if (isDataReaded)
                return;
            if (SystemInfos.GetIsAssetBundle() == false)
                return;
            isDataReaded = true;
            if (bundleNameStrId > 0 && assetNameStrId > 0)
            {
                this.bundleName = StringPool.GetString(bundleNameStrId);
                this.assetName = StringPool.GetString(assetNameStrId);
            }
        }

        /// <summary>
        /// Needs both a live handle and a load callback that returned a non-null object.
        /// </summary>
        public bool HasLoaded
        {
            get { return goItemId > 0 && isGoLoaded; }
        }

        public string BundleName
        {
            get
            {
                if (SystemInfos.GetIsAssetBundle())
                {
                    TryReadData();
                    return this.bundleName;
                }
                else
                    return this.bundleName;
            }
            set
            {
                if (SystemInfos.GetIsAssetBundle())
                {
                    TryReadData();
                    this.bundleName = value;
                }
                else
                    this.bundleName = value;
            }
        }

        public string AssetName
        {
            get
            {
                if (SystemInfos.GetIsAssetBundle())
                {
                    TryReadData();
                    return this.assetName;
                }
                else
                    return this.assetName;
            }
            set
            {
                if (SystemInfos.GetIsAssetBundle())
                {
                    TryReadData();
                    this.assetName = value;
                }
                else
                    this.assetName = value;
            }
        }

        private void OnDestroy()
        {
            GameObjects.Release(goItemId,null, true);
            goItemId = 0;
            loadedGo = null;
            isGoLoaded = false;
        }
        /// <summary>
        /// Setting m_disable stops any delayed load still pending. It also clears
        /// force-rendering-off, so the next enable starts with rendering on.
        /// </summary>
        private void OnDisable()
        {
            m_disable = true;
            GameObjects.Release(goItemId,null, true);
            goItemId = 0;
            loadedGo = null;
            isGoLoaded = false;
            this.isForceRendereringOff = false;
        }
        private void OnEnable()
        {
            // m_disable is cleared only after scheduling. DoUpdateAttachObj returns without
            // loading while m_disable is true.
            if (!isAutoEnable)
                return;
            UpdateAttachObj();
            m_disable = false;
        }
        /// <summary>
        /// Starts true, so nothing loads until OnEnable or StartLoad clears it.
        /// </summary>
        private bool m_disable = true;

        [NoToLua]
        public void StartLoad()
        {
            // StartLoad acts only while disabled. It sets isAutoEnable so later enables load too,
            // and an inactive object loads when it is next enabled.
            if (!m_disable)
                return;

            isAutoEnable = true;
            if (!isActiveAndEnabled)
                return;
            UpdateAttachObj();
            m_disable = false;
        }

        /// <summary>
        /// Names come from StringPool.IdToLuaString. When both names are unchanged, nothing happens
        /// and complete is never called. An empty name releases the current object and returns
        /// without calling complete. Otherwise the load starts at once, with no delayTime.
        /// </summary>
        public void ChangeAsset(int bundleNameId,int assetNameId, System.Action<int, GameObject> complete)
        {
            string bundleName = StringPool.IdToLuaString(bundleNameId);
            string assetName = StringPool.IdToLuaString(assetNameId);
            if (this.BundleName != bundleName || this.AssetName != assetName)
            {
                this.BundleName = bundleName;
                this.AssetName = assetName;
                if(string.IsNullOrEmpty(bundleName)|| string.IsNullOrEmpty(assetName))
                {
                    if (goItemId > 0)
                    {
                        GameObjects.Release(goItemId, null, false);
                        goItemId = 0;
                        loadedGo = null;
                        isGoLoaded = false;
                    }
                    return;
                }
                this.callback = complete;
                DoUpdateAttachObj();
            }
        }

        public GameObject GetGameObject()
        {
            return loadedGo;
        }

        /// <summary>
        /// 挂载Effect,环境特效要延迟加载
        /// </summary>
        private void UpdateAttachObj()
        {
            // Scene optimisation and the hideInWx platform check both skip scheduling.
            if (isDisableEffect)
                return;
            if (hideInWx)
            {
                if (WebGLChannelAgent.IsWeixin() || WebGLDevice.IsMobileWeb())
                    return;
            }
            SRPScheduler.Instance.Delay(() =>
            {
                DoUpdateAttachObj();
            }, delayTime);
        }

        private int DoUpdateAttachObj()
        {
            // null != this uses Unity's equality, so a delayed call that arrives after the
            // component is destroyed does nothing. The current object is released first, even when
            // the flags then block a reload.
            if (null != this && goItemId > 0)
            {
                GameObjects.Release(goItemId, null, false);
                goItemId = 0;
                loadedGo = null;
                isGoLoaded = false;
            }
            if (null == this || m_disable || isDisableEffect || isForceRendereringOff)
                return 0;
            if (string.IsNullOrEmpty(BundleName)||string.IsNullOrEmpty(AssetName))
                return 0;
            // Names are lower-cased, and ".prefab" is added when missing: "Fx/Fire" becomes
            // "fx/fire.prefab".
            var prefabName = AssetName.ToLower();
            var bundleName = BundleName.ToLower();
            if (!prefabName.EndsWith(".prefab"))
                prefabName = prefabName + ".prefab";
            loadedGo = null;
            goItemId = GameObjects.Create(bundleName, prefabName, true, OnLoadComplete, WebGLLoadUtility.LoadPriority.High, transform);
            return goItemId;
        }
        /// <summary>
        /// The callback runs even when the load failed and go is null. The quality override is
        /// applied only to an object that loaded.
        /// </summary>
        private void OnLoadComplete(int id, GameObject go)
        {
            isGoLoaded = go != null;
            if (this.callback != null)
            {
                var callback = this.callback;
                this.callback = null;
                callback.Invoke(id, go);
            }
            if (isGoLoaded)
            {
                loadedGo = go;
                var srpFx = go.GetComponent<SRPEffect>();
                if (null!=srpFx)
                {
                    srpFx.SetOverrideQualityLevel(effectOverrideQualityLevel);
                }
            }
            OnLoadFinished();
        }

        private bool isGoLoaded = false;
        private GameObject loadedGo = null;

        private void OnLoadFinished()
        {
            // Only touches a helper that already exists. After every load attempt it clears
            // renderList and then calls RefreshPostEffect.
            if (_postEffectHelper)
            {
                _postEffectHelper.renderList = null;
                _postEffectHelper.RefreshPostEffect();
            }
        }



        public void SetIsDisableEffect(bool isDisableEffect)
        {
            this.isDisableEffect = isDisableEffect;
            // True releases the object at once. False schedules a reload with the same delay and
            // platform checks as OnEnable.
            if (isDisableEffect)
            {
                GameObjects.Release(goItemId, null, false);
                goItemId = 0;
                loadedGo = null;
                isGoLoaded = false;
            }
            else
            {
                UpdateAttachObj();
            }
        }

        private bool isForceRendereringOff = false;
        public void SetIsForceRenderingOff(bool isForceRendereringOff)
        {
            // Unchanged values are ignored. Otherwise the current object is released, and when the
            // flag is now false it reloads immediately through DoUpdateAttachObj.
            if (this.isForceRendereringOff == isForceRendereringOff)
                return;
            this.isForceRendereringOff = isForceRendereringOff;
            DoUpdateAttachObj();
        }

        public void SetIsSceneOptimize(bool isDisableEffect,int effectOverrideQualityLevel = -1)
        {
            // The level is stored first, so a reload started by SetIsDisableEffect(false) applies
            // it in OnLoadComplete.
            this.effectOverrideQualityLevel = effectOverrideQualityLevel;
            SetIsDisableEffect(isDisableEffect);
        }

        public bool IsSceneOptimize()
        {
            return isDisableEffect;
        }

        /// <summary>
        /// 后期效果管理
        /// </summary>
        public YYPostEffectHelper postEffectHelper
        {
            get
            {
                // Created on first access by YYPostEffectHelper.Get(gameObject, true).
                if (_postEffectHelper == null)
                    _postEffectHelper = YYPostEffectHelper.Get(gameObject, true);
                return _postEffectHelper;
            }
        }

        //灰度
        public void SetIsGrey(bool isGrey)
        {
            // Switching an effect off when no helper exists returns without creating one. The
            // other Set methods below follow the same rule.
            if (!isGrey && _postEffectHelper == null)
                return;
            postEffectHelper.SetIsGray(isGrey);
        }

        //冰冻
        public void SetIsBingDong(bool isBinDongColor, Color color, float rimIntensity, float rimFresnel)
        {
            if (!isBinDongColor && _postEffectHelper == null)
                return;
            postEffectHelper.SetIsBingDong(isBinDongColor, color, rimIntensity, rimFresnel);
        }

        //叠色
        public void SetIsMultiColor(bool isMultiColor, Color color)
        {
            if (!isMultiColor && _postEffectHelper == null)
                return;
            postEffectHelper.SetIsMultiColor(isMultiColor, color);
        }

        //圆形遮盖
        public void SetIsCircleMask(bool isEnable,Vector4 postEffectParam = default(Vector4))
        {
            if (!isEnable && _postEffectHelper == null)
                return;
            postEffectHelper.SetIsCircleMask(isEnable, postEffectParam);
        }

        //清除所有后期效果
        public void ClearAllPostEffect()
        {
            if (this._postEffectHelper == null)
                return;
            postEffectHelper.ClearAllPostEffect();
        }

        /// <summary>
        /// Read directly by OnLoadFinished and the Set methods so they do not create a helper.
        /// </summary>
        private YYPostEffectHelper _postEffectHelper;

        
    }
}
