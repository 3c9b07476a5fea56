using System;
using UnityEngine;
#if UNITY_WEIXINMINIGAME && !UNITY_EDITOR
using WeChatWASM;
#endif
using SrpEngine.WebGL;
using SrpEngine;
using SrpEngine.Modules;

public class WXRewardedVideo
{

    private static WXRewardedVideo instance;
    private bool loadAdSucc;

    public static WXRewardedVideo Instance
    {
        get
        {
            return instance;
        }
    }

    public bool AdLoadSucc() {
        return this.loadAdSucc;
    }

    public void LoadAd(Action<bool> loadCallback = null)
    {
        return;
    }

    public void CreateAd(string adUId, Action<bool> adLoadCalback, Action<bool> adPlayEndCallback)
    {
        return;
    }

    public void ShowAd(Action<bool> showCallback = null)
    {
        return;
    }
}
