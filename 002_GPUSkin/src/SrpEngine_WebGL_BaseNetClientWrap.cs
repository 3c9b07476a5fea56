/*
 * Lets Lua scripts drive a WebGL network client through tolua: connect, send byte messages, tune
 * reading, stop processing and disconnect. Register declares the class and binds each Lua-visible
 * name to a static callback. Every instance callback takes the client as Lua argument 1, checks
 * the remaining arguments, forwards them to the client and pushes no result. Connect picks its
 * overload from the argument count. The ConnectDelegate factory turns a Lua function into the
 * delegate that Connect accepts as its optional last argument.
 */
using System;
using SrpEngine.WebGL;
using LuaInterface;

public class SrpEngine_WebGL_BaseNetClientWrap
{
	/// <summary>
	/// Bindings are recorded between BeginClass and EndClass, so any added RegFunction call has to
	/// stay inside that pair. The second BeginClass argument makes System.Object the Lua-side base
	/// type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(BaseNetClient), typeof(System.Object));
		L.RegFunction("SetStopProcess", SetStopProcess);
		L.RegFunction("Connect", Connect);
		L.RegFunction("Disconnect", Disconnect);
		L.RegFunction("Clear", Clear);
		L.RegFunction("StartReceive", StartReceive);
		L.RegFunction("SetReadMsgMaxCount", SetReadMsgMaxCount);
		L.RegFunction("SendMsg", SendMsg);
		L.RegFunction("ConnectDelegate", SrpEngine_WebGL_BaseNetClient_ConnectDelegate);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a C function pointer on
	/// ahead-of-time platforms such as WebGL. Every callback here carries it and returns how many
	/// values it left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetStopProcess(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetStopProcess");
			// Two values are expected: the client itself, passed by method-call syntax, and the
			// flag. Any other count raises a Lua error before the client is read.
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SetStopProcess");
			// Slot 1 is self; a value of another type is rejected with a Lua error.
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetStopProcess(arg0);
			// Zero results, so the Lua caller gets nothing back.
			return 0;
		}
		catch(Exception e)
		{
			// Any managed exception, including one thrown inside the client, is converted by tolua
			// into a Lua error instead of escaping into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			// There is no fixed-count check here; the number of stack values selects the overload.
			// For example, client:Connect(s, n, b) gives 4 (self plus three) and calls Connect
			// with a null delegate, while adding a delegate gives 5.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
				ToLua.IsNull(obj);
				System.String arg0 = ToLua.CheckString(L, 2);
				// The Lua number is cast to int, which truncates toward zero, so 7.9 becomes 7.
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.Connect(arg0, arg1, arg2, null);
				return 0;
			}
			else if (count == 5)
			{
				BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
				ToLua.IsNull(obj);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
				// The fifth value must be a ConnectDelegate, such as one built by the factory
				// registered above.
				SrpEngine.WebGL.BaseNetClient.ConnectDelegate arg3 = (SrpEngine.WebGL.BaseNetClient.ConnectDelegate)ToLua.CheckDelegate<SrpEngine.WebGL.BaseNetClient.ConnectDelegate>(L, 5);
				obj.Connect(arg0, arg1, arg2, arg3);
				return 0;
			}
			// Any other count, such as 3 with the flag missing, reaches this Lua error naming the
			// method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: SrpEngine.WebGL.BaseNetClient.Connect");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Disconnect(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Disconnect");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Disconnect");
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			obj.Disconnect();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Clear");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:Clear");
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			obj.Clear();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartReceive(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:StartReceive");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:StartReceive");
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			obj.StartReceive();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetReadMsgMaxCount(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetReadMsgMaxCount");
			// Three slots are expected: the client plus two integers, each truncated from a Lua
			// number as in Connect.
			ToLua.CheckArgsCount(L, 3);
			ToLuaProfile.AddProfileEndSample("l2c:SetReadMsgMaxCount");
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetReadMsgMaxCount(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendMsg(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SendMsg");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:SendMsg");
			BaseNetClient obj = ToLua.CheckObject<BaseNetClient>(L, 1);
			ToLua.IsNull(obj);
			// Slot 2 is converted to a managed byte array, which is handed straight to SendMsg.
			System.Byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			obj.SendMsg(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SrpEngine_WebGL_BaseNetClient_ConnectDelegate(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SrpEngine_WebGL_BaseNetClient_ConnectDelegate");
			// The raw count chooses the factory form. Exactly 1 means a plain function. Any other
			// count reads slot 2 as a table that the delegate binds as self, so a second value
			// that is not a table raises an error.
			int num = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (num == 1)
			{
				var arg0 = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ConnectDelegate>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				var self = ToLua.CheckLuaTable(L, 2);
				var arg0 = DelegateTraits<SrpEngine.WebGL.BaseNetClient.ConnectDelegate>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			ToLuaProfile.AddProfileEndSample("l2c:SrpEngine_WebGL_BaseNetClient_ConnectDelegate");
			// One result is returned: the delegate pushed in whichever branch ran.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
