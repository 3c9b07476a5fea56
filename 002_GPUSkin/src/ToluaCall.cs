/*
 * Wraps static engine calls so Lua can reach them. Two calls turn a StringPool id into a string
 * before use, and others set static flags in engine classes. IsStealLoadCollecting always returns
 * false.
 */
using UnityEngine;
using UnityEngine.UI;
using SrpEngine;
using SrpEngine.WebGL;

//在lua里不方便调用C#静态的方法,只能在这里包一层
//容易class继承问题，这个类功能扩展很难处理问题。
public class ToluaCall
{
    /// <summary>
    /// Kept out of the Lua binding by the attribute, so Lua changes it only through
    /// SetLoadUpdateLoopInHighPriority.
    /// </summary>
    [LuaInterface.NoToLua]
    public static int updateLoopInHighPriority = 2;

    public static void SetGoName(GameObject gameObject, int nameId)
    {
        // The name is looked up from the pool by id, so nameId must be a valid StringPool id.
        Singleton<ObjectNames>.Instance.SetObjectName(gameObject, StringPool.IdToLuaString(nameId));
    }

    public static void SetTextStr(Text text, int strId)
    {
        text.text = StringPool.IdToLuaString(strId);
    }

    public static void SetIsUseLuaLogLimit(bool value)
    {
        WebGLLogs.SetIsUseLuaLogLimit(value);
    }

    public static bool IsStealLoadCollecting()
    {
        return false;
    }

    public static void SetLoadUpdateLoopInHighPriority(int value)
    {
        updateLoopInHighPriority = value;
    }

    public static void SetIsUseSharedPropertyBlock(bool value)
    {
        MaterialPropertyBlocks.isUseSharedProperytBlock = value;
    }

    /// <summary>
    /// 上报资源依赖
    /// </summary>
    public static void SetDonotDestroyGoAndAttach(string abName, string assetName)
    {
        WebGLBundleCache.baseRes.SetDonotDestroyGoAndAttach(abName, assetName);
    }
}
