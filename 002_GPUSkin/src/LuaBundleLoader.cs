/*
 * Serves Lua source bytes to the tolua runtime from a set of registered LZMA-packed asset bundles,
 * and falls back to the base file loader when bundle reading is off or no bundle is registered
 * yet. TryAddLuaBundle stores each bundle and builds a one-time name set per known bundle;
 * building the login, misc and xinshou sets also requires their string pool script at once.
 * ReadFile turns a file path into a lowercase bare name, and GetAbName picks the bundle whose set
 * holds that name and removes the name from that set. OnEnterGameScene drops the login bundle and
 * schedules a check that Update later runs. SetLuaState must come before any string pool require,
 * because RequireLuaFile uses the stored state.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using SrpEngine.Modules;
using SrpEngine;
using SrpEngine.WebGL;

public class LuaBundleLoader : LuaFileUtils
{
    public LuaBundleLoader()
    {
        // Installs this object as the shared LuaFileUtils instance, so callers reaching the loader
        // through that static field get this subclass's ReadFile override.
        LuaFileUtils.instance = this;
        this.beZip = false;
        // Field initializers run before the constructor body, so this copies the initial value
        // true.
        WebGLLuaConfuse.isReadLuaInAssetBundle = isReadLuaInAssetBundle;
    }

    private LuaState luaState;

    public void SetLuaState(LuaState luaState)
    {
        this.luaState = luaState;
    }

    /// <summary>
    /// Keyed by bundle name; TryAdd keeps the first item registered under a name and ignores later
    /// duplicates.
    /// </summary>
    private Dictionary<string, WebGLLoader.LuaAssetBundleItem> luabDic = new Dictionary<string, WebGLLoader.LuaAssetBundleItem>();
    private bool isReadLuaInAssetBundle = true;
    public void Update()
    {
        UnloadTextAssets();

        // The check time stays 0 until OnEnterGameScene sets it, so this block does nothing before
        // the game scene is entered.
        if (nextCheckLoginLuaAbUnloadStateTime > 0 && SRPTime.GetFrameTime() >= nextCheckLoginLuaAbUnloadStateTime)
        {
            if (ReadLuaFileInBundle())
            {
                // Clearing the time makes the check run only once.
                nextCheckLoginLuaAbUnloadStateTime = 0;
                // The login bundle was removed in OnEnterGameScene, so finding it here means it is
                // still registered when the check runs, which is reported as an error.
                if (luabDic.TryGetValue(WebGLLoader.loginLuaLzmaName, out var item))
                {
                    Debug.LogErrorFormat("[LuaBundleLoader] 优化失效, 没有释放掉loginLuaAb，将占用额外内存, 请重新收集, {0}", WebGLLoader.loginLuaLzmaName);
                }
            }
        }

        // Compacts the buffer of every registered bundle on each call; items whose bundle is null
        // are skipped by the null-conditional call.
        foreach (var it in luabDic)
        {
            var bundle = it.Value.lzmaBundle;
            bundle?.TryCompactionBuffer();
        }
    }
    // luaBundleLoader，这货好像每次请求lua文本，都会调用update函数，导致每帧都释放
    public override void UnloadTextAssets()
    {
    }

    /// <summary>
    /// Removing the entry before disposing it means a later ReadFile for a login name logs a
    /// missing-bundle error instead of reaching a disposed item.
    /// </summary>
    private void TryUnloadLoginAssetBundle()
    {
        if (luabDic.TryGetValue(WebGLLoader.loginLuaLzmaName, out var item))
        {
            luabDic.Remove(WebGLLoader.loginLuaLzmaName);
            item.Dispose(WebGLSharedBuffers.DestroyType.Immediate);
        }
    }

    public void TryAddLuaBundle(string bundleName, WebGLLoader.LuaAssetBundleItem bundleItem)
    {
        // Each build call returns early once its set exists or while its bundle is absent, so a
        // registration only builds the sets that have just become possible.
        luabDic.TryAdd(bundleName, bundleItem);
        TryBuildLoginAbLuaNameSet();
        TryBuildGameCfgAbLuaNameSet();
        TryBuildGameAbLuaNameSet();
        TryBuildMiscAbLuaNameSet();
        TryBuildXinshouAbLuaNameSet();
    }

    void TryBuildLoginAbLuaNameSet()
    {
        if (loginAbLuaNameSet != null)
            return;

        if (!luabDic.TryGetValue(WebGLLoader.loginLuaLzmaName, out var item) || item.lzmaBundle == null)
            return;

        // The set is a snapshot of the bundle's asset names taken the first time the bundle is
        // seen.
        loginAbLuaNameSet = new();
        foreach (var luaName in item.lzmaBundle.GetAllAssetNames())
            loginAbLuaNameSet.Add(luaName);

        // login页面的lua文件一定会立即加载，强行加载strpool
        if (ReadLuaFileInBundle())
            RequireLuaFile("login_strpool");
    }

    // gameCfg的主要目的是分担lua内存，所以只要有内存，尽量保留住，只有现存超标了，才会释放，不需要释放代码，所以不需要buildnameset
    void TryBuildGameCfgAbLuaNameSet()
    {
        if (gameCfgAbLuaNameSet != null)
            return;

        if (!luabDic.TryGetValue(WebGLLoader.gameCfgLuaLzmaName, out var item) || item.lzmaBundle == null)
            return;

        gameCfgAbLuaNameSet = new();
        foreach (var luaName in item.lzmaBundle.GetAllAssetNames())
            gameCfgAbLuaNameSet.Add(luaName);
    }

    void TryBuildGameAbLuaNameSet()
    {
        if (gameAbLuaNameSet != null)
            return;

        if (!luabDic.TryGetValue(WebGLLoader.gameLuaLzmaName, out var item) || item.lzmaBundle == null)
            return;

        gameAbLuaNameSet = new();
        foreach (var luaName in item.lzmaBundle.GetAllAssetNames())
            gameAbLuaNameSet.Add(luaName);
    }

    void TryBuildMiscAbLuaNameSet()
    {
        if (miscAbLuaNameSet != null)
            return;

        if (!luabDic.TryGetValue(WebGLLoader.miscLuaLzmaName, out var item) || item.lzmaBundle == null)
            return;

        miscAbLuaNameSet = new();
        foreach (var luaName in item.lzmaBundle.GetAllAssetNames())
            miscAbLuaNameSet.Add(luaName);
        // Requires the game string pool right after the misc set is first built, and only in
        // bundle mode.
        if (ReadLuaFileInBundle())
            RequireLuaFile("game_strpool");

    }

    void TryBuildXinshouAbLuaNameSet()
    {
        if (xinshouAbLuaNameSet != null)
            return;

        if (!luabDic.TryGetValue(WebGLLoader.xinshouLuaLzmaName, out var item) || item.lzmaBundle == null)
            return;

        xinshouAbLuaNameSet = new();
        foreach (var luaName in item.lzmaBundle.GetAllAssetNames())
            xinshouAbLuaNameSet.Add(luaName);

        // xinshou页面的lua文件一定会立即加载，强行加载strpool
        if (ReadLuaFileInBundle())
            RequireLuaFile("xinshou_strpool");
    }

    /// <summary>
    /// Does nothing outside bundle mode; a missing bundle, or an item whose bundle is null, is only
    /// logged.
    /// </summary>
    public void ReleaseLuaAbBuffer(string abName, WebGLSharedBuffers.DestroyType destroyType)
    {
        if (!ReadLuaFileInBundle())
            return;

        if (!luabDic.TryGetValue(abName, out var item) || item.lzmaBundle == null)
        {
            Debug.LogErrorFormat("[LuaBundleLoader] ClearLoadBuffer, 不存在luaAbItem {0}", abName);
            return;
        }
        item.lzmaBundle.ReleaseLoadedBuffer(destroyType);
    }

    // 只收集一遍的lua名单，用完之后，会自动移出，这样就可以统计当前还有多少lua未加载，释放多少lua了
    HashSet<string> loginAbLuaNameSet;
    HashSet<string> gameCfgAbLuaNameSet;
    HashSet<string> gameAbLuaNameSet;
    HashSet<string> miscAbLuaNameSet;
    HashSet<string> xinshouAbLuaNameSet;

    int nextCheckLoginLuaAbUnloadStateTime = 0; // 检查是否释放掉logainLuaAb，如果没有释放，说明优化失效了

    public void OnEnterGameScene()
    {
        TryUnloadLoginAssetBundle();
        // Schedules the leak check 30 units of SRPTime frame time ahead, truncated to int; Update
        // compares against the same clock.
        nextCheckLoginLuaAbUnloadStateTime = (int)SRPTime.GetFrameTime() + 30;
    }

    public void OnUseGameLua()
    {
    }

    public void OnStartRequireExtendedList()
    {
        // extend列表开始加载时，因为这个主要是加载协议用的，协议一定要快速加载，如果buffer释放掉了，会多一个数据拷贝的过程，卡顿一下思考什么的；所以不释放了
    }
    public void OnExtendedListCreateSucc()
    {
        // Passes the default (zero) value of DestroyType to release the game bundle's load buffer.
        ReleaseLuaAbBuffer(WebGLLoader.gameLuaLzmaName, default(WebGLSharedBuffers.DestroyType));
    }

    public void RequireLuaFile(string luaName)
    {
        // Builds a chunk such as require("game_strpool") and uses the bare name as the chunk name.
        luaState.DoString(string.Format("require({0})", "\"" + luaName + "\""), luaName);
    }

    void CheckAndCacheLoginLuaFile(string fileName)
    {

    }

    void CheckAndCacheXinshouLuaFile(string fileName)
    {

    }

    void CheckAndCacheGameLuaFile(string fileName)
    {
    }

    void CheckReleasableCfgFile()
    {
    }

    /// <summary>
    /// Sets are searched in the order login, xinshou, gameCfg, game, misc, so a name listed in
    /// several bundles resolves to the first match.
    /// </summary>
    private string GetAbName(string luaName)
    {
        TryBuildLoginAbLuaNameSet();
        TryBuildXinshouAbLuaNameSet();
        TryBuildGameCfgAbLuaNameSet();
        TryBuildGameAbLuaNameSet();
        TryBuildMiscAbLuaNameSet();
        string abName = string.Empty;
        if (loginAbLuaNameSet != null && loginAbLuaNameSet.Contains(luaName))
        {
            abName = WebGLLoader.loginLuaLzmaName;
            loginAbLuaNameSet.Remove(luaName);
        }
        else if (xinshouAbLuaNameSet != null && xinshouAbLuaNameSet.Contains(luaName))
        {
            abName = WebGLLoader.xinshouLuaLzmaName;
            xinshouAbLuaNameSet.Remove(luaName);
        }
        else if (gameCfgAbLuaNameSet != null && gameCfgAbLuaNameSet.Contains(luaName))
        {
            abName = WebGLLoader.gameCfgLuaLzmaName;
            gameCfgAbLuaNameSet.Remove(luaName);
        }
        else if (gameAbLuaNameSet != null && gameAbLuaNameSet.Contains(luaName))
        {
            abName = WebGLLoader.gameLuaLzmaName;
            gameAbLuaNameSet.Remove(luaName);
        }
        else if (miscAbLuaNameSet != null && miscAbLuaNameSet.Contains(luaName))
        {
            abName = WebGLLoader.miscLuaLzmaName;
            miscAbLuaNameSet.Remove(luaName);
        }
        else
        {
            // Unknown names map to a key from their first character, e.g. "battle_main" gives
            // "lua/b"; an empty name throws IndexOutOfRangeException here.
            abName = string.Format("lua/{0}", luaName[0]);
        }
        return abName;
    }

    [NoToLua]
    public bool ReadLuaFileInBundle()
    {
        // Bundle mode needs both the asset-bundle system flag and this loader's own flag.
        return SystemInfos.GetIsAssetBundle() && isReadLuaInAssetBundle;
    }

    public override byte[] ReadFile(string fileName, out int offset, out int length)
    {
        // The CheckAndCache calls run before the base loader in this branch.
        if (!ReadLuaFileInBundle() || luabDic.Count <= 0)
        {
            // 防止lua相关文件不及时释放的代码，检查在login场景加载了游戏协议文件，和lua文件
            CheckAndCacheLoginLuaFile(fileName);
            CheckAndCacheXinshouLuaFile(fileName);
            CheckAndCacheGameLuaFile(fileName);
            return base.ReadFile(fileName, out offset, out length);
        }

        // The login set is built when the login bundle is first registered, so a null set here
        // means bundles exist but the login one was not among them.
        if (loginAbLuaNameSet == null)
        {
            Debug.LogErrorFormat("[LuaBundleLoader] BigBug,  loginAB还没有初始完毕？不符合预期， {0}", fileName);
            return base.ReadFile(fileName, out offset, out length);
        }


        // Example: "lua/ui/Login_Panel.lua.bytes" becomes "Login_Panel.lua.bytes", then
        // "Login_Panel", then "login_panel"; the first dot ends the name.
        string luaName = fileName;
        int slash = fileName.LastIndexOf("/");
        if (slash >= 0)
        {
            luaName = luaName.Substring(slash + 1);
        }
        int dot = luaName.IndexOf(".");
        if (dot >= 0)
        {
            luaName = luaName.Substring(0, dot);
        }
        luaName = luaName.ToLower();
        string abName = GetAbName(luaName);
        // Out parameters must be set before the early null returns below.
        offset = 0;
        length = 0;
        if (!luabDic.TryGetValue(abName, out var bundleItem))
        {
            Debug.LogErrorFormat("[LuaBundleLoader] ReadFile, 不存在luaAbItem {0} , {1}, {2}", fileName, abName, luaName);
            return null;
        }

        if (bundleItem.lzmaBundle == null)
        {
            Debug.LogErrorFormat("[LuaBundleLoader] ReadFile, AB已被释放，无法再请求加载 {0} , {1},  {2}", fileName, abName, luaName);
            return null;
        }

        // The bundle returns a buffer together with the offset and length of this file's bytes
        // inside it.
        return bundleItem.lzmaBundle.LoadLuaBytes(luaName, out offset, out length);
    }


    public string GetAliasResPath(string path)
    {
        // Returns the path unchanged.
        return path;
    }

    public void OverrideLuaBundle(string fileName, string bundleName)
    {
    }
}
