using UnityEngine;
using System;
using LuaInterface;
using Nirvana;

public class Nirvana_ImageToolWrap
{
	public static void Register(LuaState L)
    {
#if UNITY_5_3_OR_NEWER
        L.BeginStaticLibs("ImageTool");
		L.RegFunction("IsPhotoPurview", IsPhotoPurview);
		L.RegFunction("RequestPhotoPurview", RequestPhotoPurview);
		L.RegFunction("AddToPhoto", AddToPhoto);
		L.EndStaticLibs();
#else
        L.BeginPackage("Nirvana.ImageTool", 3);
		L.RegFunction("IsPhotoPurview", IsPhotoPurview);
		L.RegFunction("RequestPhotoPurview", RequestPhotoPurview);
		L.RegFunction("AddToPhoto", AddToPhoto);
		L.EndPackage();
#endif
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IsPhotoPurview(IntPtr L)
    {
        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:IsPhotoPurview");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsPhotoPurview");
            bool r = Nirvana.ImageTool.IsPhotoPurview();
            LuaDLL.lua_pushboolean(L, r);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int RequestPhotoPurview(IntPtr L)
    {
        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:RequestPhotoPurview");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:RequestPhotoPurview");
			System.Action<System.Boolean,System.String> arg0 = (System.Action<System.Boolean,System.String> )ToLua.CheckDelegate<System.Action<System.Boolean,System.String>>(L, 1);
            Nirvana.ImageTool.RequestPhotoPurview(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddToPhoto(IntPtr L)
    {
        try
        {
			ToLuaProfile.AddProfileBeginSample("l2c:AddToPhoto");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:AddToPhoto");
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Action<System.Boolean,System.String> arg1 = (System.Action<System.Boolean,System.String> )ToLua.CheckDelegate<System.Action<System.Boolean,System.String>>(L, 2);
            Nirvana.ImageTool.AddToPhoto(arg0, arg1);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
