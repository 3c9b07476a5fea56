/*
 * Builds the performance debug panel when Open runs. It clones a template button for each profile
 * type into the navigation panel, stores each one in a dictionary by name, and sends clicks
 * through a small start/stop state machine. Initialize must supply the window before Open does
 * anything. StartGame, OnGameStop and Update do nothing unless Open has set isOpen. StartGame
 * binds the Lua profile callbacks to the running Lua state, starts every item marked for
 * auto-open and then hides the background. Stopping a normal item waits for an upload callback. Stopping a sub-view item resets
 * it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SrpEngine.WebGL;
using LuaInterface;

/// <summary>
/// 性能分析界面（WebGL平台）
/// </summary>
public class ProfileWindow
{
    /// <summary>
    /// Collect means a profile is running. Uploading lasts from a non-sub-view Stop until its
    /// callback returns, and clicks during that time are ignored.
    /// </summary>
    private enum ProfileState
    {
        None,
        Collect,
        Uploading,
        UploadFail,
        UploadSucc,
    }

    /// <summary>
    /// Holds one generated button together with its profile type, its labels and its current state.
    /// </summary>
    private class ProfileItem
    {
        public ProfileState state;
        public WebGLProfileType profileType;
        public string name;
        /// <summary>
        /// Items with this flag are started automatically by StartGame.
        /// </summary>
        public bool isAutoOpen;
        /// <summary>
        /// Sub-view items use open/close labels, get a view attached, and reset on stop without
        /// uploading.
        /// </summary>
        public bool isSubView;
        public Button button;
        public Text text;
        public string startLable;
        public string stopLabel;
        public int sibingIndex;

        public ProfileItem(WebGLProfileType profileType, string name, bool isSubView, bool isAutoOpen)
        {
            this.profileType = profileType;
            this.name = name;
            this.isSubView = isSubView;
            this.isAutoOpen = isAutoOpen;
        }
    }

    private GameObject root;

    Text consoleText;

    /// <summary>
    /// Set only by Open, after root is known to exist, and it gates StartGame, OnGameStop and
    /// Update.
    /// </summary>
    bool isOpen = false;

    /// <summary>
    /// Open adds every name without clearing the dictionary first, so names must be unique and Open
    /// can run only once per instance.
    /// </summary>
    Dictionary<string, ProfileItem> profileDic = new Dictionary<string, ProfileItem>();

    Button generateReportsBtn;

    /// <summary>
    /// Must be called before Open, because Open returns immediately while root is null.
    /// </summary>
    public void Initialize(GameObject window)
    {
        root = window;
    }

    #region Open

    public void Open()
    {
        if(null == root)
        {
            return;
        }

        WebGLProfiles.OpenProfile();

        isOpen = true;

        root.SetActive(true);

        Transform backGround = root.transform.Find("BackGround");

        consoleText = backGround.Find("ConsoleTxt").GetComponent<Text>();

        Transform navigationObj = backGround.Find("Panel");

        Transform commonBtn1 = navigationObj.Find("CommonBtn1");

        Transform commonBtn2 = navigationObj.Find("CommonBtn2");

        Toggle profileToggle = root.transform.Find("Toggle").GetComponent<Toggle>();
        profileToggle.AddValueChangedListener((bool active) =>
        {
            backGround.gameObject.SetActive(active);
        });

        generateReportsBtn = navigationObj.Find("GenerateReportsBtn").GetComponent<Button>();
        WebGLGenerateReports.SetView(generateReportsBtn, consoleText);

        // The name is both the dictionary key and the label suffix; the third argument is
        // isSubView and the fourth is isAutoOpen.
        ProfileItem[] items = new ProfileItem[]
        {
                new ProfileItem(WebGLProfileType.ErrorLog,"ErrorLog",false,true),
                new ProfileItem(WebGLProfileType.Lua,"LuaProfile",true,true),
                new ProfileItem(WebGLProfileType.FPS,"FpsProfile",false,true),
                new ProfileItem(WebGLProfileType.CPU,"CpuProfile",false,false),
                new ProfileItem(WebGLProfileType.GLRenderInfo,"GLRenderInfo",false,true),
                new ProfileItem(WebGLProfileType.Mem,"MemProfile",false,true),
                new ProfileItem(WebGLProfileType.Download,"Download",false,true),
                new ProfileItem(WebGLProfileType.Load,"Load",false,true),
                new ProfileItem(WebGLProfileType.AssetBundle,"AssetBundle",false,true),
                new ProfileItem(WebGLProfileType.Asset,"Asset",false,true),
                new ProfileItem(WebGLProfileType.GameObject,"GameObject",false,true),
                new ProfileItem(WebGLProfileType.Login,"Login",false,true),
                new ProfileItem(WebGLProfileType.Power,"Power",true,false),
                new ProfileItem(WebGLProfileType.ParticleSystem,"ParticleSystem",false,true),
                new ProfileItem(WebGLProfileType.Skin,"Skin",false,true),
                new ProfileItem(WebGLProfileType.Effect,"Effect",false,true),
                new ProfileItem(WebGLProfileType.Scene,"Scene",false,true),
                new ProfileItem(WebGLProfileType.UI,"UI",false,true),
                new ProfileItem(WebGLProfileType.Socket,"Socket",false,false),
                new ProfileItem(WebGLProfileType.FrameDebug,"FrameDebug",false,false),
                new ProfileItem(WebGLProfileType.Verify,"Verify",true,false),
                new ProfileItem(WebGLProfileType.Shader,"Shader",false,false),
                new ProfileItem(WebGLProfileType.Audio,"Audio",true,false),
        };
      
        for (int i = 0; i < items.Length; i++)
        {
            ProfileItem item = items[i];

            // Each clone of CommonBtn1 is added under the navigation panel, so buttons appear in
            // array order.
            item.button = GameObject.Instantiate(commonBtn1, navigationObj).GetComponent<Button>();

            item.text = item.button.GetComponentInChildren<Text>();

            item.sibingIndex = item.button.transform.GetSiblingIndex();

            // For FpsProfile this gives "开始FpsProfile" and "结束FpsProfile".
            item.startLable = string.Format("开始{0}", item.name);
            item.stopLabel = string.Format("结束{0}", item.name);

            // item is declared inside the loop, so each closure captures its own ProfileItem
            // rather than the last one.
            item.button.SetClickListener(() =>
            {
                OnClickProfileBtn(item);
            });

            profileDic.Add(item.name, item);

            // Sub-view items switch to open/close labels, and their profile receives CommonBtn2 as
            // a view template along with the item's own button.
            if (item.isSubView)
            {
                item.startLable = string.Format("打开{0}", item.name);
                item.stopLabel = string.Format("关闭{0}", item.name);
                WebGLProfiles.GetProfile(item.profileType).SetView(commonBtn2.gameObject, consoleText, item.button);
            }

            // Runs after the sub-view check, so sub-view buttons show the "打开" label.
            item.text.text = item.startLable;
        }

        //设置性能分析上报信息
        WebGLProfiles.SetReportUrl(WebGLChannelAgent.platSetting.reportUrl, "wc05_cn_dev");

        //设置设备信息
        //设置电量获取方法
        WebGLProfiles.SetSystemBatteryAsyncAction(WebGLDevice.GetSystemBatteryAsync);

        //设置渲染倍率方法
        WebGLProfiles.SetPixelRatioAction(WebGLChannelAgent.GetDevicePixelRatio, WebGLChannelAgent.SetDevicePixelRatio);

        WebGLProfiles.SetLuaCollectgarbageAction(GameRoot.Instance.Collectgarbage);

        (WebGLProfiles.GetProfile(WebGLProfileType.Lua) as WebGLLuaProfile).SetIsAutoLuaProfile(WebGLChannelAgent.platSetting.autoLuaProfile, WebGLLuaConfuse.isReadLuaInAssetBundle, WebGLChannelAgent.platSetting.autoLuaMemProfile);

        (WebGLProfiles.GetProfile(WebGLProfileType.FrameDebug) as WebGLFrameDebugProfile).SetFrameDebugAction(WebGLJSUtility.WebJS_StartProfileFrameDebug, WebGLJSUtility.WebJS_StopProfileFrameDebug, WebGLJSUtility.WebJS_AddProfileFrameTag);
        (WebGLProfiles.GetProfile(WebGLProfileType.GLRenderInfo) as WebGLGLRenderInfoProfile).SetProfileGLRenderInfoAction(WebGLJSUtility.WebJS_OpenProfileGLRenderInfo, WebGLJSUtility.WebJS_StopProfileGLRenderInfo);

        UnityEngine.EventSystems.ExecuteEvents.SetTrackClickActoin(WebGLAutomatedProfile.TrackClick);

        //默认隐藏按钮
        commonBtn1.gameObject.SetActive(false);
        commonBtn2.gameObject.SetActive(false);
    }

    #endregion Open

    public void StartGame(LuaState luaState)
    {
        // Only binds Lua if Open has already run; otherwise the Lua profile never gets its
        // actions.
        if(!isOpen)
        {
            return;
        }

        (WebGLProfiles.GetProfile(WebGLProfileType.Lua) as WebGLLuaProfile).SetLuaAction((int profileType)=> 
        {
            luaState.GetFunction("StartLuaProfile", true).Call(profileType);
        }, () => 
        {
            return luaState.GetFunction("StopLuaProfile", true).Invoke<string>();
        }, () =>
        {
            return luaState.GetFunction("GetLuaProfileInfo", true).Invoke<string>();
        }, () =>
        {
            return luaState.GetFunction("CheckProfileIsNeedComplete", true).Invoke<bool>();
        });

        // Runs over every registered item, so CpuProfile, Power and the other items with
        // isAutoOpen false stay idle until clicked.
        foreach (var item in profileDic)
        {
            if (item.Value.isAutoOpen)
            {
                StartProfile(item.Value);

                // A sub-view item is started and then stopped straight away, which leaves its
                // state at None and its start label showing.
                if(item.Value.isSubView)
                {
                    StopProfile(item.Value);
                }
            }
        }

        // The background stays hidden until the toggle is switched on; hidden last, as the lookups of Open and the
        // views of the auto-open items skip inactive objects.
        root.transform.Find("BackGround").gameObject.SetActive(false);
    }

    public void OnGameStop()
    {
        if (!isOpen)
        {
            return;
        }
        WebGLProfiles.OnGameStop();
    }

    public void Update()
    {
        if(!isOpen)
        {
            return;
        }
        WebGLProfiles.Update();
    }

    #region click

    /// <summary>
    /// From None or UploadFail a click starts collection, and from Collect it stops; Uploading
    /// falls through and does nothing.
    /// </summary>
    void OnClickProfileBtn(ProfileItem profileItem)
    {
        if(profileItem.state == ProfileState.None || profileItem.state == ProfileState.UploadFail)
        {
            StartProfile(profileItem);
        }
        else if(profileItem.state == ProfileState.Collect)
        {
            StopProfile(profileItem);
        }
    }

    /// <summary>
    /// The state and label change before the profile starts, so the button already offers "stop"
    /// while Start runs.
    /// </summary>
    void StartProfile(ProfileItem profileItem)
    {
        profileItem.state = ProfileState.Collect;
        profileItem.text.text = profileItem.stopLabel;
        WebGLProfiles.GetProfile(profileItem.profileType).Start();
    }

    void StopProfile(ProfileItem profileItem)
    {
        if(profileItem.isSubView)
        {
            profileItem.state = ProfileState.None;
            profileItem.text.text = profileItem.startLable;
            // The empty callback means a sub-view stop never reports an outcome, and the state has
            // already been reset synchronously.
            WebGLProfiles.GetProfile(profileItem.profileType).Stop((bool succ, string info) => { });
        }
        else
        {
            // The button enters Uploading, so further clicks are ignored until the Stop callback
            // runs.
            profileItem.text.text = "上传中";
            profileItem.state = ProfileState.Uploading;
            consoleText.text = string.Format("正在上传，请稍候...");
            WebGLProfiles.GetProfile(profileItem.profileType).Stop((bool succ, string info) =>
            {
                // On failure the state becomes UploadFail, which lets the next click start
                // collection again, and the console shows the reason.
                profileItem.state = succ ? ProfileState.None : ProfileState.UploadFail;
                consoleText.text = succ ? string.Format("{0}上传成功", profileItem.name) : string.Format("{0}上传失败，原因：{1}", profileItem.name, info);
                profileItem.text.text = string.Format("开始{0}", profileItem.name);
            });
        }
    }

    #endregion click

}
