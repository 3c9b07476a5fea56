/*
 * Registers the MonoBehaviour NodePrefabList with Lua, with two static functions, OnGameStop and
 * ResetNode, and a read-write nodeList field holding a List of NodePrefabElement. The static
 * functions read their arguments from index 1 because no instance is on the stack. The field
 * accessors read the component from index 1 and the new value from index 2. Every entry point
 * turns a thrown C# exception into a Lua error instead of letting it escape into native code.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class NodePrefabListWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(NodePrefabList), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnGameStop", OnGameStop);
		L.RegFunction("ResetNode", ResetNode);
		L.RegVar("nodeList", get_nodeList, set_nodeList);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGameStop(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:OnGameStop");
			// OnGameStop takes no arguments, so a call that passes any is rejected, including a
			// stray self added by colon syntax.
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:OnGameStop");
			NodePrefabList.OnGameStop();
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetNode(IntPtr L) {
		try {
			ToLuaProfile.AddProfileBeginSample("l2c:ResetNode");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ResetNode");
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			NodePrefabList.ResetNode(arg0, arg1);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nodeList(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:get NodePrefabList.nodeList");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			NodePrefabList obj = (NodePrefabList)o;
			List<NodePrefabElement> ret = obj.nodeList;
			ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get NodePrefabList.nodeList");
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nodeList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nodeList(IntPtr L) {
		object o = null;

		try {
			ToLuaProfile.AddProfileBeginSample("l2c:set NodePrefabList nodeList");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			NodePrefabList obj = (NodePrefabList)o;
			// The whole list is replaced, not merged. Argument 2 must already be a
			// List<NodePrefabElement>, such as one read through the getter.
			List<NodePrefabElement> arg0 = (List<NodePrefabElement>)ToLua.CheckObject(L, 2, typeof(List<NodePrefabElement>));
			obj.nodeList = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set NodePrefabList nodeList");
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nodeList on a nil value");
		}
	}
}
