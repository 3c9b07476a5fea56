/*
 * Lets Lua create a network client and subscribe to its messages and disconnects through static
 * helpers on WebGLSocketNetClient. CreateNetClient gives Lua a BaseNetClient, which every listen
 * and unlisten call takes as its first argument. Each listen call returns a delegate of the type
 * its unlisten partner accepts, so Lua can keep that value and pass it back to remove the
 * subscription. The registered ReceiveMessageDelegate factory lets Lua build the handler that
 * ListenMessage takes, from a Lua function optionally bound to a self table.
 */
using System;
using LuaInterface;

public class WebGLSocketNetClientWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WebGLSocketNetClient), typeof(System.Object), null);
		L.RegFunction("IsUseWebSocket", IsUseWebSocket);
		L.RegFunction("CreateNetClient", CreateNetClient);
		L.RegFunction("ListenMessage", ListenMessage);
		L.RegFunction("UnlistenMessage", UnlistenMessage);
		L.RegFunction("ListenDisconnect", ListenDisconnect);
		L.RegFunction("UnlistenDisconnect", UnlistenDisconnect);
		// This Lua name differs from its C# callback. Lua calls ReceiveMessageDelegate(func) or
		// ReceiveMessageDelegate(func, self) to get a handler for ListenMessage.
		L.RegFunction("ReceiveMessageDelegate", WebGLSocketNetClient_ReceiveMessageDelegate);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsUseWebSocket(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:IsUseWebSocket");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:IsUseWebSocket");
			bool o = WebGLSocketNetClient.IsUseWebSocket();
			// The flag reaches Lua as a boolean.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateNetClient(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:CreateNetClient");
			ToLua.CheckArgsCount(L, 0);
			ToLuaProfile.AddProfileEndSample("l2c:CreateNetClient");
			SrpEngine.WebGL.BaseNetClient o = WebGLSocketNetClient.CreateNetClient();
			// The BaseNetClient is pushed as userdata and becomes the first argument of the listen
			// and unlisten calls below.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenMessage(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenMessage");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ListenMessage");
			SrpEngine.WebGL.BaseNetClient arg0 = (SrpEngine.WebGL.BaseNetClient)ToLua.CheckObject<SrpEngine.WebGL.BaseNetClient>(L, 1);
			// The handler goes in as a ReceiveMessageDelegate, but a BaseNetClient.ReceiveDelegate
			// comes back. The returned value, not the original handler, has the type
			// UnlistenMessage accepts.
			WebGLSocketNetClient.ReceiveMessageDelegate arg1 = (WebGLSocketNetClient.ReceiveMessageDelegate)ToLua.CheckDelegate<WebGLSocketNetClient.ReceiveMessageDelegate>(L, 2);
			SrpEngine.WebGL.BaseNetClient.ReceiveDelegate o = WebGLSocketNetClient.ListenMessage(arg0, arg1);
			// The returned delegate is sent to Lua as a value Lua can hold.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnlistenMessage(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnlistenMessage");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:UnlistenMessage");
			SrpEngine.WebGL.BaseNetClient arg0 = (SrpEngine.WebGL.BaseNetClient)ToLua.CheckObject<SrpEngine.WebGL.BaseNetClient>(L, 1);
			// Slot 2 must be a BaseNetClient.ReceiveDelegate, such as the one ListenMessage
			// returned for this client.
			SrpEngine.WebGL.BaseNetClient.ReceiveDelegate arg1 = (SrpEngine.WebGL.BaseNetClient.ReceiveDelegate)ToLua.CheckDelegate<SrpEngine.WebGL.BaseNetClient.ReceiveDelegate>(L, 2);
			WebGLSocketNetClient.UnlistenMessage(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenDisconnect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:ListenDisconnect");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:ListenDisconnect");
			SrpEngine.WebGL.BaseNetClient arg0 = (SrpEngine.WebGL.BaseNetClient)ToLua.CheckObject<SrpEngine.WebGL.BaseNetClient>(L, 1);
			// Unlike ListenMessage, the input and output here share the DisconnectDelegate type.
			SrpEngine.WebGL.BaseNetClient.DisconnectDelegate arg1 = (SrpEngine.WebGL.BaseNetClient.DisconnectDelegate)ToLua.CheckDelegate<SrpEngine.WebGL.BaseNetClient.DisconnectDelegate>(L, 2);
			SrpEngine.WebGL.BaseNetClient.DisconnectDelegate o = WebGLSocketNetClient.ListenDisconnect(arg0, arg1);
			// The returned delegate is what Lua can later pass to UnlistenDisconnect for the same
			// client.
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnlistenDisconnect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:UnlistenDisconnect");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:UnlistenDisconnect");
			SrpEngine.WebGL.BaseNetClient arg0 = (SrpEngine.WebGL.BaseNetClient)ToLua.CheckObject<SrpEngine.WebGL.BaseNetClient>(L, 1);
			// Slot 2 must be a DisconnectDelegate, such as the one ListenDisconnect returned.
			SrpEngine.WebGL.BaseNetClient.DisconnectDelegate arg1 = (SrpEngine.WebGL.BaseNetClient.DisconnectDelegate)ToLua.CheckDelegate<SrpEngine.WebGL.BaseNetClient.DisconnectDelegate>(L, 2);
			WebGLSocketNetClient.UnlistenDisconnect(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WebGLSocketNetClient_ReceiveMessageDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:WebGLSocketNetClient_ReceiveMessageDelegate");
			// One argument wraps a bare Lua function. Any other count, zero included, takes the
			// else branch, which also reads slot 2 as the self table.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				Delegate arg0 = DelegateTraits<WebGLSocketNetClient.ReceiveMessageDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				LuaFunction func = ToLua.CheckLuaFunction(L, 1);
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				// Binding self makes the delegate call the Lua function with the table as its
				// first argument, as in a Lua method call.
				Delegate arg0 = DelegateTraits<WebGLSocketNetClient.ReceiveMessageDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			ToLuaProfile.AddProfileEndSample("l2c:WebGLSocketNetClient_ReceiveMessageDelegate");
			// Exactly one value, the new delegate, is left on the stack for Lua.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
