/*
 * Tracks which animation clips a character needs, asks the shared setting asset to load them, and
 * keeps the character's renderer forced off until the required clips are active. Registration with
 * ActorAnimControllers lets state-machine enter and exit callbacks reach OnStateChange, which
 * requests the clips of the current and next states. Update runs the per-frame work: it picks a
 * culling mode, polls clip loading, fires the pending PreActiveClip callback once its clips are
 * active, and refreshes the rendering-off flag. TryInitialize must run before any of this, and
 * TryDestroy undoes it; both are paired with setting's reference count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;
using SrpEngine;
using SrpEngine.WebGL;

[DisallowMultipleComponent]
public class ActorAnimController : MonoBehaviour, IAnimControllerAttach
{
    public Animator animator;
    public ActorAnimControllerSetting setting;

    private bool isInitialized = false;
    /// <summary>
    /// Culling mode read from the animator at initialization, restored whenever no override
    /// applies.
    /// </summary>
    private AnimatorCullingMode orignalCullingMode;
    private ActorRender actorRender;
    private bool isMainRole = false;
    private bool isInUI = false;
    private bool isAlwaysAnimate = false;
    private bool isNeedUpdateAnimatorClipInfo = false;
    private System.Action preActiveAction = null;
    /// <summary>
    /// Clips requested with isForceRenderingOff; while any remain, rendering stays forced off.
    /// </summary>
    private List<AnimationClip> preActiveClipActiveList = null;
    /// <summary>
    /// Clips whose loading must finish before the callback runs, but which do not hide the
    /// character.
    /// </summary>
    private List<AnimationClip> onlyPreActiveClipList = null;

    /// <summary>
    /// Resets flags, pending clips and the callback so the component can be reused; it does not
    /// touch isInitialized or the registry entry.
    /// </summary>
    public void Clear()
    {
        isMainRole = false;
        isInUI = false;
        isAlwaysAnimate = false;

        preActiveAction = null;
        if (null != preActiveClipActiveList) preActiveClipActiveList.Clear();
        if (null != onlyPreActiveClipList) onlyPreActiveClipList.Clear();

        if (null != setting) setting.SetLoadPriority(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority.Normal);
    }

    public void SetLoadPriority(SrpEngine.WebGL.WebGLLoadUtility.LoadPriority loadPriority)
    {
        if (null != setting) setting.SetLoadPriority(loadPriority);
    }

    public void SetIsMainRole(bool isMainRole)
    {
        this.isMainRole = isMainRole;
    }

    public void SetIsInUI(bool isInUI)
    {
        this.isInUI = isInUI;
    }

    public void SetAnimatorIsAlwaysAnimate(bool isAlwaysAnimate)
    {
        this.isAlwaysAnimate = isAlwaysAnimate;
    }

    public bool IsActiveClipsAllLoaded()
    {
        if(null != setting) return setting.IsActiveClipsAllLoaded();
        return false;
    }

    #region lift span methods

    private void OnDestroy()
    {
        TryDestroy();
    }

    private void OnEnable()
    {
        TryInitialize();
    }

    /// <summary>
    /// Non-main characters release their setting reference on disable unless memory capacity is
    /// High; the next OnEnable registers them again because isInitialized is false.
    /// </summary>
    private void OnDisable()
    {
        if (!isMainRole && WebGLMemory.memoryCapacity != WebGLMemory.MemoryCapacity.High)
        {
            TryDestroy();
        }
    }

    private void Update()
    {
        if (!isInitialized) return;

        UpdateAnimatorCullingMode();

        UpdateActorAnimationClip();

        if (isNeedUpdateAnimatorClipInfo)
        {
            // avoid update clip info will be failed in method 'ActorAnimControllers.OnStateEnter' caused it will be called after the frame of this object enable
            isNeedUpdateAnimatorClipInfo = false;
            UpdateAnimatorClipInfo();
        }
    }

    /// <summary>
    /// Priority is UI, then main camera off, then the always-animate flag, then the stored mode.
    /// For example, a UI character always gets AlwaysAnimate even with the camera off. The animator
    /// is written only when the mode changes.
    /// </summary>
    private void UpdateAnimatorCullingMode()
    {
        var orignalActive = animator.cullingMode;
        var active = orignalActive;
        if (isInUI)
        {
            active = AnimatorCullingMode.AlwaysAnimate;
        }
        else if (!SrpEngine.Cameras.IsMainCameraEnable() && !isInUI)
        {
            active = AnimatorCullingMode.CullCompletely;
        }
        else if (isAlwaysAnimate)
        {
            active = AnimatorCullingMode.AlwaysAnimate;
        }
        else
        {
            active = orignalCullingMode;
        }

        if (orignalActive != active)
        {
            animator.cullingMode = active;
        }
    }

    private void UpdateActorAnimationClip()
    {
        // prepare all clip loaded
        if (setting == null) return;
        setting.TryUpdateCheckClipLoad();

        // Because of the short-circuit, onlyPreActiveClipList is only advanced once
        // preActiveClipActiveList is empty, and the callback runs once, when both are empty.
        if (UpdatePreActiveClipList(preActiveClipActiveList) && UpdatePreActiveClipList(onlyPreActiveClipList)
            && null != preActiveAction)
        {
            // update callback
            preActiveAction();
            preActiveAction = null;
        }

        UpdateRenderingOff();
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not skip entries. For [A, B] with A active and B loading, A
    /// is removed, B is requested again, and the result is false; a later frame removes B and
    /// returns true. A null list counts as done.
    /// </summary>
    private bool UpdatePreActiveClipList(List<AnimationClip> list)
    {
        if (null == list) return true;

        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (setting.IsActiveClip(list[i]))
            {
                list.RemoveAt(i);
                continue;
            }

            setting.TryActiveClip(list[i]);
        }

        return list.Count == 0;
    }

    /// <summary>
    /// Hides the renderer while there is no default clip or a blocking pre-active clip is pending.
    /// This only happens in asset-bundle mode and when an ActorRender is present.
    /// </summary>
    private void UpdateRenderingOff()
    {
        if (null != actorRender && SystemInfos.GetIsAssetBundle())
        {
            var hasPreActiveClipList = false;
            if (null != preActiveClipActiveList && preActiveClipActiveList.Count > 0)
            {
                hasPreActiveClipList = true;
            }
            var forceRenderingOff = !setting.IsHaveDefaultClip() || hasPreActiveClipList;
            actorRender.TrySetForceRenderingOff(forceRenderingOff, RendererVisibles.RenderingReason.AnimationClipIsNotReady);
        }
    }

    /// <summary>
    /// Uses the same condition as UpdateRenderingOff, but it is not gated on asset-bundle mode.
    /// </summary>
    public bool IsCanRendering()
    {
        if (!setting.IsHaveDefaultClip() || (null != preActiveClipActiveList && preActiveClipActiveList.Count > 0))
            return false;
        return true;
    }

    /// <summary>
    /// Requests the clip of every layer's current state once after enabling. The pooled list is
    /// returned to ListPool after the loop.
    /// </summary>
    private void UpdateAnimatorClipInfo()
    {
        // clipInfos
        var clipInfoList = ListPool<AnimatorClipInfo>.Get();
        var layerCount = animator.layerCount;
        for (int i = 0; i < layerCount; i++)
        {
            animator.GetCurrentAnimatorClipInfo(i, clipInfoList);
            foreach (var clipInfo in clipInfoList)
            {
                setting.TryActiveClip(clipInfo.clip);
            }
        }

        ListPool<AnimatorClipInfo>.Release(clipInfoList);

        UpdateRenderingOff();
    }

    #endregion

    #region method

    /// <summary>
    /// Runs only in asset-bundle mode. It registers the controller under its animator and takes a
    /// setting reference. The culling mode is captured here, before UpdateAnimatorCullingMode can
    /// override it.
    /// </summary>
    private void TryInitialize()
    {
        if (!isInitialized && SystemInfos.GetIsAssetBundle())
        {
            if (null == animator || null == setting)
            {
                WebGLLogs.LogError(WebGLLogType.BugHunter, string.Format("setting或animator为空请检查:{0}", gameObject.name));
                return;
            }

            isInitialized = true;
            ActorAnimControllers.AddController(this);
            setting.IncRef();
            orignalCullingMode = animator.cullingMode;
            actorRender = GetComponent<ActorRender>();
            // The clip info read is deferred to the first Update.
            isNeedUpdateAnimatorClipInfo = true;
        }
    }

    /// <summary>
    /// Reverses TryInitialize. It clears this class's rendering-off reason so that a disabled or
    /// destroyed actor does not leave its renderer hidden.
    /// </summary>
    private void TryDestroy()
    {
        if (isInitialized)
        {
            isInitialized = false;
            ActorAnimControllers.RemoveController(this);
            setting.DecRef();
            
            if (null != actorRender && SystemInfos.GetIsAssetBundle())
            {
                actorRender.TrySetForceRenderingOff(false, RendererVisibles.RenderingReason.AnimationClipIsNotReady);
            }
        }
    }

    /// <summary>
    /// Both current and next clip info are requested, so during a transition the target state's
    /// clip starts loading too. This is skipped when setting reports every clip overridden.
    /// </summary>
    public void OnStateChange(int layerIndex, AnimatorControllerPlayable controller)
    {
        if (!isInitialized) return;
        if (setting.IsAllOVerrided()) return;

        // clipInfos
        var clipInfoList = ListPool<AnimatorClipInfo>.Get();

        controller.GetCurrentAnimatorClipInfo(layerIndex, clipInfoList);
        foreach (var clipInfo in clipInfoList)
        {
            setting.TryActiveClip(clipInfo.clip);
        }

        controller.GetNextAnimatorClipInfo(layerIndex, clipInfoList);
        foreach (var clipInfo in clipInfoList)
        {
            setting.TryActiveClip(clipInfo.clip);
        }

        ListPool<AnimatorClipInfo>.Release(clipInfoList);
    }

    /// <summary>
    /// clipNameStr is comma separated, for example "run,idle". Each name that resolves to a clip
    /// joins one of the two lists; unknown names are skipped. When every clip is overridden, the
    /// callback runs at once and nothing is queued.
    /// </summary>
    public void PreActiveClip(string clipNameStr, bool isForceRenderingOff, System.Action preActiveAction)
    {
        if (null == setting) return;
        if (setting.IsAllOVerrided())
        {
            if (null != preActiveAction) preActiveAction();
            return;
        }

        if (!SystemInfos.GetIsAssetBundle())
        {
            if (null != preActiveAction) preActiveAction();
            return;
        }

        var clipNameList = clipNameStr.Split(",");
        foreach (var clipName in clipNameList)
        {
            var animationClip = setting.GetActiveClipInName(clipName);
            if (null == animationClip) continue;

            if (isForceRenderingOff)
            {
                if (null == preActiveClipActiveList) preActiveClipActiveList = new List<AnimationClip>();
                preActiveClipActiveList.Add(animationClip);
            }
            else
            {
                if (null == onlyPreActiveClipList) onlyPreActiveClipList = new List<AnimationClip>();
                onlyPreActiveClipList.Add(animationClip);
            }
        }
        // A new call replaces any callback still pending from an earlier call.
        this.preActiveAction = preActiveAction;

        // Runs the check immediately, so clips that are already active, or a request with no
        // resolved names, fire the callback within this call.
        UpdateActorAnimationClip();
    }

    /// <summary>
    /// Outside asset-bundle mode the clip's own length is used; otherwise the length comes from
    /// setting.
    /// </summary>
    public float GetAnimationClipLength(AnimationClip animationClip)
    {
        if (null == animationClip) return 0;
        if (!SystemInfos.GetIsAssetBundle())
        {
            return animationClip.length;
        }

        return setting.GetAnimationClipLength(animationClip);
    }

    #endregion
}
