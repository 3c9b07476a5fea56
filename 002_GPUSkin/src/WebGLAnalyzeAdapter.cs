/*
 * Static hooks for analysis and profiling with empty bodies. IsOpening always returns false, and
 * every other method takes its arguments and does nothing. Callers can report Lua samples, asset
 * and bundle loads, bundle sizes and message names without any effect.
 */
using SrpEngine;
using SrpEngine.WebGL;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

public class WebGLAnalyzeAdapter {

	public static bool IsOpening()
	{
		// Constant false, whatever SetIsAnalyze was given.
		return false;
	}

	public static void AddLuaProfileBeginSample(string className, string methodName)
	{
	}

	public static void AddLuaProfileEndSample(string className, string methodName)
	{
    }


    public static void SetIsAnalyze(bool isAnalyze, bool isProfilling)
    {
    }

    public static void RegisterAssetsAnalyzeLog(UnityAction action)
    {
    }

    public static void OnDownloadAssetBundle(string bundleName, int size, bool isSteal)
    {
    }

    public static void OnLoadAssetComplete(string bundleName, string assetName)
    {
    }

    public static void OnStartLoadAsset(string bundleName, string assetName, bool isAsync)
    {
    }

    public static void RemoveAssetBunlde(string bundleName)
    {
    }

    public static void AddAssetBundle(string bundleName, int size)
    {
    }

    public static void RegisterMsgName(int msgId, string msgName)
    {
    }
}
