/*
 * Stub debug-menu singleton in which every method does nothing or returns a fixed value: no GUI
 * open, no license check, and -1 for game speed. Methods marked NoToLua are left out of the tolua
 * bindings.
 */
using System;
using Nirvana;
using UnityEngine;
using UnityEngine.Events;
using LuaInterface;

public class RuntimeGUIMgr : Singleton<RuntimeGUIMgr>
{
    public bool IsGUIOpening()
    {
        return false;
    }

    [NoToLua]
    public void Init()
    {
    }

    public int GetGameSpeed()
    {
        return -1;
    }

    [NoToLua]
    public void TryOpenLuaProfiler()
    {
    }

    [NoToLua]
    public void ShowLoginWindow(UnityAction playGameCallBack)
    {
    }

    public void OnLoadObject(string bundleName, string assetName, UnityEngine.Object asset)
    {
    }
    
    public bool GetLicenseChecked()
    {
        return false;
    }
}
