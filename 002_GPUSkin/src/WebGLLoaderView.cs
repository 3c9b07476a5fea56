/*
 * Drives the loading screen: the constructor finds the progress text, slider, message box and
 * backgrounds by name and gives each load step a budget, and the budgets are meant to sum to 100.
 * The loader reports each step's 0–1 progress to OnLoadProgress, which sums the budget-weighted
 * costs, scales the sum to at most 70% and sets or tweens the bar, then calls FlushPanel to hide
 * the bar on an audit flag. A failed load shows the message box, whose button runs the stored
 * callback and then hides the box.
 */
using DG.Tweening;
using Nirvana;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// WebGL加载界面显示
/// </summary>
public class WebGLLoaderView
{
    /// <summary>
    /// 需要对接时间进度的步骤类型，用预算和实际花费的时间做映射转换成进度条的进度值
    /// </summary>
    class LoadStepItem
    {
        public int budget;      //预算
        /// <summary>
        /// Budget times the last reported progress, rounded; it stays between 0 and budget while
        /// progress is within 0–1.
        /// </summary>
        public int cost;        //花费
        public string desc;
        public LoadStepItem(int budget, string desc)
        {
            this.budget = budget;
            this.desc = desc;
        }
    }

    /// <summary>
    /// One entry per step type; OnLoadProgress logs and ignores any type not added here.
    /// </summary>
    Dictionary<WebGLLoader.LoadStepType, LoadStepItem> loadStepDic = new Dictionary<WebGLLoader.LoadStepType, LoadStepItem>();

    Text progressTxt;
    Slider slider;
    Text btnNameTxt;
    Text boxContentTxt;
    Text boxTtileTxt;
    Button boxBtn;
    GameObject messageBox;

    RawImage urlBg;     // SDK登陆界面
    RawImage bg;        //网页默认背景

    //点击弹出框按钮的回调方法
    UnityAction clickCallback;
    /// <summary>
    /// Null until the query content supplies newui_audit_version; once it is set, FlushPanel reuses
    /// it without querying again.
    /// </summary>
    bool? isIOSAudit = null;//是否是ios审核服
    /// <summary>
    /// Percent last written by the tween, which the next tween starts from.
    /// </summary>
    float lastProgress;
    /// <summary>
    /// Scales the cost sum: all steps complete give 100, which maps to 70% of the bar.
    /// </summary>
    float totalCostPercent = 0.7f;
    Tweener sliderTweener;
    Texture2D sdkBg;

    public WebGLLoaderView(GameObject gameObject)
    {
        UINameTable uiName = gameObject.GetComponent<UINameTable>();
        progressTxt = uiName.Find("ProgressTxt").GetComponent<Text>();
        slider = uiName.Find("Slider").GetComponent<Slider>();
        boxTtileTxt = uiName.Find("title").GetComponent<Text>();
        boxContentTxt = uiName.Find("box_content").GetComponent<Text>();
        btnNameTxt = uiName.Find("btn_name").GetComponent<Text>();
        boxBtn = uiName.Find("box_btn").GetComponent<Button>();
        messageBox = uiName.Find("MessageBox").gameObject;
        bg = uiName.Find("Background").GetComponent<RawImage>();
        urlBg = uiName.Find("BackgroundURL").GetComponent<RawImage>();
        boxBtn.onClick.AddListener(OnClickMessageBoxBtn);

        // Add throws on a repeated type; the budgets 10+5+5+40+20+20 give 100.
        loadStepDic.Add(WebGLLoader.LoadStepType.QueryUrl, new LoadStepItem(10, ""));
        loadStepDic.Add(WebGLLoader.LoadStepType.ApkUpdate, new LoadStepItem(5, ""));
        loadStepDic.Add(WebGLLoader.LoadStepType.VersionTxt, new LoadStepItem(5, ""));
        loadStepDic.Add(WebGLLoader.LoadStepType.InitCfgLzma, new LoadStepItem(40, ""));
        loadStepDic.Add(WebGLLoader.LoadStepType.InitResLzma, new LoadStepItem(20, ""));
        loadStepDic.Add(WebGLLoader.LoadStepType.LoginLuaLzma, new LoadStepItem(20, ""));
        int totalBudget = 0;
        foreach (var kv in loadStepDic)
        {
            totalBudget += kv.Value.budget;
        }
        // A wrong total is only logged, and loading continues with the given budgets.
        if (totalBudget != 100)
        {
            Debug.LogErrorFormat("[WebGLLoaderView] totalBudeget需要为100，但为{0}", totalBudget);
        }

        progressTxt.text = "正在请求网络";
        slider.value = 0;

        FlushBg();
    }

    ~WebGLLoaderView()
    {
        DestorySdkBg();
    }

    //释放传进来用作背景的Texture
    public void DestorySdkBg()
    {
        if (null != sdkBg)
        {
            UnityEngine.Object.DestroyImmediate(sdkBg, true);
            sdkBg = null;
        }
    }

    //刷新背景图
    private void FlushBg()
    {
        if (WebGLChannelAgent.NeedSDK())
        {
            string url = string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                int size;
                if (GameRoot.Instance.IsExistLzmaDecompressInWxCache(url, out size) && size > 0)
                {
                    bg.gameObject.SetActive(false);
                    urlBg.gameObject.SetActive(true);
                    var buffer = SrpEngine.WebGL.WebGLSharedBuffers.Allocate(size, "SdkLoadingImg");
                    GameRoot.Instance.TryLoadBytesInWxCache(url, buffer);
                    sdkBg = new Texture2D(1, 1, TextureFormat.RGB24, false);
                    if (sdkBg.LoadImage(buffer.bytes))
                    {
                        urlBg.texture = sdkBg;
                        urlBg.enabled = true;
                    }
                    // The shared buffer is released once LoadImage has copied its bytes into the
                    // texture.
                    SrpEngine.WebGL.WebGLSharedBuffers.Release(buffer, SrpEngine.WebGL.WebGLSharedBuffers.DestroyType.Immediately);
                    return;
                }

                bg.gameObject.SetActive(true);
                urlBg.LoadUrlImg(url, texture =>
                {
                    urlBg.gameObject.SetActive(true);
                    bg.gameObject.SetActive(false);
                });
                return;
            }
        }

        bg.gameObject.SetActive(true);
        urlBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 进度回调
    /// </summary>
    /// <param name="loadStepType">类型</param>
    /// <param name="progress">0~1</param>
    public void OnLoadProgress(WebGLLoader.LoadStepType loadStepType, float progress)
    {
        LoadStepItem loadStepItem;
        if (!loadStepDic.TryGetValue(loadStepType, out loadStepItem))
        {
            Debug.LogErrorFormat("[WebGLLoaderView] OnLoadProgress 没有配置对应的加载步类型 {0}", loadStepType);
            return;
        }

        //更新当前类型花费
        loadStepItem.cost = Mathf.RoundToInt(loadStepItem.budget * progress);

        //计算当前总花费
        float totalCost = 0;
        // Example: QueryUrl, ApkUpdate and VersionTxt done (10+5+5) plus InitCfgLzma at 0.5 (cost
        // 20) sum to 40; times 0.7 gives 28, so the bar tweens to 0.28 and the text to 28.0%.
        foreach (var kv in loadStepDic)
        {
            totalCost += kv.Value.cost;
        }
        //计算下载初始数据进度
        totalCost *= totalCostPercent;

        //中途如果中断进度条Tweener那么重新从计算出的位置开始设置进度条
        if (sliderTweener != null)
        {
            // A replaced tween leaves lastProgress at its last value, where the new tween starts.
            sliderTweener.Kill();
            sliderTweener = null;
        }

        //如果总花费大于或等于初始数据下载进度的花费，那么直接设置到正确位置
        if (totalCost >= totalCostPercent * 100)
        {
            // Reached only when every cost equals its budget (sum 100, scaled to 70): the bar
            // jumps to 0.7 with no tween and the text shows 70.0%.
            slider.value = (totalCost / 100.0f);
            progressTxt.text = string.Format("正在加载资源，请稍等【{0:0.0}%】", totalCostPercent * 100);
        }
        else
        {
            // Each tween update passes the current percent, which sets the text, the slider
            // (percent / 100) and lastProgress.
            sliderTweener = progressTxt.DoFloatNumberTo(lastProgress, totalCost, 2.0f, null, (e) =>
            {
                if (progressTxt == null)
                {
                    return;
                }
                progressTxt.text = string.Format("正在加载资源，请稍等【{0:0.0}%】", e);
                slider.value = e / 100.0f;
                lastProgress = e;
            });
            sliderTweener.SetEase(Ease.OutCirc);
        }

        // Run on each report, since the audit flag may arrive mid-load.
        FlushPanel();
    }

    /// <summary>
    /// 按钮回调
    /// </summary>
    public void OnClickMessageBoxBtn()
    {
        // The callback runs before the box hides; after ShowMessageBox that means a game restart.
        if (clickCallback != null)
        {
            clickCallback();
        }

        messageBox.SetActive(false);
    }

    /// <summary>
    /// 加载完成
    /// </summary>
    /// <param name="isSucc">是否成功</param>
    public void OnLoadComplete(bool isSucc, string reason = "加载资源失败，请重新登陆")
    {
        // Success does nothing; failure shows the box with the reason, or with the default text.
        if (!isSucc)
        {
            ShowMessageBox(reason);
        }
    }

    /// <summary>
    /// 显示弹出框
    /// </summary>
    /// <param name="reason"></param>
    public void ShowMessageBox(string reason)
    {
        //弹出框按钮点击后触发回调方法
        clickCallback = () => { GameRoot.Instance.Restart(); };
        boxTtileTxt.text = "提示";
        boxContentTxt.text = reason;
        btnNameTxt.text = "确定";
        messageBox.SetActive(true);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void FlushPanel()
    {
        var queryContentTab = GameRoot.GetQueryContentTab();
        // Looked up only while the flag is unknown and the query content exists; a missing entry
        // keeps it null, so later calls retry.
        if (queryContentTab != null && !isIOSAudit.HasValue)
        {
            var value = (Json.Analysis.JsonBoolean)queryContentTab.GetValue("param_list", "switch_list", "newui_audit_version");
            if (value != null)
            {
                isIOSAudit = value.Value;
            }
        }
        if (isIOSAudit != null)
        {
            // True hides the bar and percent text, false shows them; an unknown flag leaves them
            // as they are.
            slider.gameObject.SetActive(!isIOSAudit.Value);
            progressTxt.gameObject.SetActive(!isIOSAudit.Value);
        }
    }

}
