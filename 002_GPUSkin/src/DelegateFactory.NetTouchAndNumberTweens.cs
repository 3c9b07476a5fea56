public partial class DelegateFactory
{
	/// <summary>
	/// Builds a System.Action&lt;string, bool&gt; that Lua code can hand to C# APIs. The result is
	/// never null. A null func gives an empty action, and otherwise the delegate is bound to a
	/// fresh System_Action_string_bool_Event wrapper. Every other factory method below follows this
	/// same shape; only the delegate type and its parameter list change.
	/// </summary>
	public System.Action<string, bool> System_Action_string_bool(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// A null func is not an error. It yields a do-nothing lambda with the same (string, bool)
		// signature, so the caller can invoke the result without a null check.
		if (func == null)
		{
			return (string param0, bool param1) =>
			{
			};
		}

		System.Action<string, bool> result;

		// flag picks which wrapper method becomes the delegate. When flag is false, self is
		// ignored and only func is stored.
		if (!flag)
		{
			// Each call constructs a new wrapper, so two calls with the same func produce two
			// separate delegate instances bound to different target objects.
			System_Action_string_bool_Event target = new System_Action_string_bool_Event(func);
			result = target.Call;
			// The wrapper is told the MethodInfo of the method it was bound through (Call here).
			// This assignment must follow the binding on the line above, because result.Method is
			// only available once result exists.
			target.method = result.Method;
		}
		else
		{
			// When flag is true, the Lua table self is stored alongside func. The delegate is then
			// bound to CallWithSelf instead of Call.
			System_Action_string_bool_Event target = new System_Action_string_bool_Event(func, self);
			// Binding to CallWithSelf makes result.Method on the next line name CallWithSelf, so
			// the wrapper records which of its two entry points is in use.
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	/// <summary>
	/// Returns whatever LuaInterface.TypeChecker.CheckDelegateType reports for stack slot pos of
	/// Lua state L, tested against exactly System.Action&lt;string, bool&gt;. The closed generic
	/// type is passed, so an Action with other type arguments is a different type to this check.
	/// </summary>
	bool Check_System_Action_string_bool(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<string, bool>), L, pos);
	}

	/// <summary>
	/// Pushes the delegate o onto Lua state L by forwarding to LuaInterface.ToLua.Push. No
	/// conversion or null handling happens here; both are left to ToLua.Push.
	/// </summary>
	void Push_System_Action_string_bool(System.IntPtr L, System.Action<string, bool> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Same null, flag and wrapper handling as the string/bool factory above, for a single double
	/// argument. The wrapper type is System_Action_double_Event.
	/// </summary>
	public System.Action<double> System_Action_double(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// A null func yields an action that accepts a double and ignores it.
		if (func == null)
		{
			return (double param0) =>
			{
			};
		}

		System.Action<double> result;

		if (!flag)
		{
			System_Action_double_Event target = new System_Action_double_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			System_Action_double_Event target = new System_Action_double_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_System_Action_double(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<double>), L, pos);
	}

	void Push_System_Action_double(System.IntPtr L, System.Action<double> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for WebGLSocketNetClient.ReceiveMessageDelegate. Its parameters, as the fallback
	/// lambda shows, are a LuaInterface.LuaByteBuffer and an int.
	/// </summary>
	public WebGLSocketNetClient.ReceiveMessageDelegate WebGLSocketNetClient_ReceiveMessageDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback discards both the byte buffer and the int. A receive callback built
			// from a null func therefore silently drops every message it is given.
			return (LuaInterface.LuaByteBuffer param0, int param1) =>
			{
			};
		}

		WebGLSocketNetClient.ReceiveMessageDelegate result;

		if (!flag)
		{
			WebGLSocketNetClient_ReceiveMessageDelegate_Event target = new WebGLSocketNetClient_ReceiveMessageDelegate_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			WebGLSocketNetClient_ReceiveMessageDelegate_Event target = new WebGLSocketNetClient_ReceiveMessageDelegate_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	/// <summary>
	/// Checks the Lua value at pos against the nested delegate type
	/// WebGLSocketNetClient.ReceiveMessageDelegate, not against a System.Action with the same
	/// parameters. A check against one of those types does not stand in for the other.
	/// </summary>
	bool Check_WebGLSocketNetClient_ReceiveMessageDelegate(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(WebGLSocketNetClient.ReceiveMessageDelegate), L, pos);
	}

	void Push_WebGLSocketNetClient_ReceiveMessageDelegate(System.IntPtr L, WebGLSocketNetClient.ReceiveMessageDelegate o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for SrpEngine.WebGL.BaseNetClient.ReceiveDelegate. Unlike the WebGLSocketNetClient
	/// variant above, it takes a raw byte[] plus an int rather than a LuaByteBuffer.
	/// </summary>
	public SrpEngine.WebGL.BaseNetClient.ReceiveDelegate SrpEngine_WebGL_BaseNetClient_ReceiveDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback ignores the byte array and the int it is given, so a null func makes
			// received data vanish without any error.
			return (byte[] param0, int param1) =>
			{
			};
		}

		SrpEngine.WebGL.BaseNetClient.ReceiveDelegate result;

		if (!flag)
		{
			SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_ReceiveDelegate_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_SrpEngine_WebGL_BaseNetClient_ReceiveDelegate(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(SrpEngine.WebGL.BaseNetClient.ReceiveDelegate), L, pos);
	}

	void Push_SrpEngine_WebGL_BaseNetClient_ReceiveDelegate(System.IntPtr L, SrpEngine.WebGL.BaseNetClient.ReceiveDelegate o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for BaseNetClient.DisconnectDelegate, a parameterless delegate. The flag/self choice
	/// still applies even though the delegate itself carries no arguments.
	/// </summary>
	public SrpEngine.WebGL.BaseNetClient.DisconnectDelegate SrpEngine_WebGL_BaseNetClient_DisconnectDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The empty parameter list here must match DisconnectDelegate exactly, or the lambda
			// would not convert to the return type.
			return () =>
			{
			};
		}

		SrpEngine.WebGL.BaseNetClient.DisconnectDelegate result;

		if (!flag)
		{
			SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_DisconnectDelegate_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_SrpEngine_WebGL_BaseNetClient_DisconnectDelegate(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(SrpEngine.WebGL.BaseNetClient.DisconnectDelegate), L, pos);
	}

	void Push_SrpEngine_WebGL_BaseNetClient_DisconnectDelegate(System.IntPtr L, SrpEngine.WebGL.BaseNetClient.DisconnectDelegate o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for BaseNetClient.ConnectDelegate, whose single parameter is a bool according to the
	/// fallback lambda below.
	/// </summary>
	public SrpEngine.WebGL.BaseNetClient.ConnectDelegate SrpEngine_WebGL_BaseNetClient_ConnectDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A null func yields a callback that ignores the bool it receives.
			return (bool param0) =>
			{
			};
		}

		SrpEngine.WebGL.BaseNetClient.ConnectDelegate result;

		if (!flag)
		{
			SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event target = new SrpEngine_WebGL_BaseNetClient_ConnectDelegate_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_SrpEngine_WebGL_BaseNetClient_ConnectDelegate(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(SrpEngine.WebGL.BaseNetClient.ConnectDelegate), L, pos);
	}

	void Push_SrpEngine_WebGL_BaseNetClient_ConnectDelegate(System.IntPtr L, SrpEngine.WebGL.BaseNetClient.ConnectDelegate o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for WebGLTouch.TouchStartHandler with parameters (int, UnityEngine.Vector2). The
	/// three factories that follow, for down, up and cancel, share this exact signature but are
	/// still separate delegate types with separate wrapper classes.
	/// </summary>
	public WebGLTouch.TouchStartHandler WebGLTouch_TouchStartHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback accepts the int and the Vector2 and ignores both.
			return (int param0, UnityEngine.Vector2 param1) =>
			{
			};
		}

		WebGLTouch.TouchStartHandler result;

		if (!flag)
		{
			WebGLTouch_TouchStartHandler_Event target = new WebGLTouch_TouchStartHandler_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			WebGLTouch_TouchStartHandler_Event target = new WebGLTouch_TouchStartHandler_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	/// <summary>
	/// Because the four touch handlers are distinct delegate types, this check tests for
	/// TouchStartHandler specifically. A value that passes Check_WebGLTouch_TouchDownHandler is not
	/// thereby shown to pass this one.
	/// </summary>
	bool Check_WebGLTouch_TouchStartHandler(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(WebGLTouch.TouchStartHandler), L, pos);
	}

	void Push_WebGLTouch_TouchStartHandler(System.IntPtr L, WebGLTouch.TouchStartHandler o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for WebGLTouch.TouchDownHandler. Its null fallback and its flag branches mirror the
	/// TouchStartHandler factory, with TouchDownHandler_Event as the wrapper type.
	/// </summary>
	public WebGLTouch.TouchDownHandler WebGLTouch_TouchDownHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0, UnityEngine.Vector2 param1) =>
			{
			};
		}

		WebGLTouch.TouchDownHandler result;

		if (!flag)
		{
			WebGLTouch_TouchDownHandler_Event target = new WebGLTouch_TouchDownHandler_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			WebGLTouch_TouchDownHandler_Event target = new WebGLTouch_TouchDownHandler_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_WebGLTouch_TouchDownHandler(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(WebGLTouch.TouchDownHandler), L, pos);
	}

	void Push_WebGLTouch_TouchDownHandler(System.IntPtr L, WebGLTouch.TouchDownHandler o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for WebGLTouch.TouchUpHandler, built the same way as the start and down handlers
	/// above.
	/// </summary>
	public WebGLTouch.TouchUpHandler WebGLTouch_TouchUpHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0, UnityEngine.Vector2 param1) =>
			{
			};
		}

		WebGLTouch.TouchUpHandler result;

		if (!flag)
		{
			WebGLTouch_TouchUpHandler_Event target = new WebGLTouch_TouchUpHandler_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			WebGLTouch_TouchUpHandler_Event target = new WebGLTouch_TouchUpHandler_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_WebGLTouch_TouchUpHandler(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(WebGLTouch.TouchUpHandler), L, pos);
	}

	void Push_WebGLTouch_TouchUpHandler(System.IntPtr L, WebGLTouch.TouchUpHandler o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for WebGLTouch.TouchCancelHandler, the last of the four touch handlers with the
	/// (int, Vector2) signature.
	/// </summary>
	public WebGLTouch.TouchCancelHandler WebGLTouch_TouchCancelHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0, UnityEngine.Vector2 param1) =>
			{
			};
		}

		WebGLTouch.TouchCancelHandler result;

		if (!flag)
		{
			WebGLTouch_TouchCancelHandler_Event target = new WebGLTouch_TouchCancelHandler_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			WebGLTouch_TouchCancelHandler_Event target = new WebGLTouch_TouchCancelHandler_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_WebGLTouch_TouchCancelHandler(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(WebGLTouch.TouchCancelHandler), L, pos);
	}

	void Push_WebGLTouch_TouchCancelHandler(System.IntPtr L, WebGLTouch.TouchCancelHandler o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for System.Action&lt;int, UnityEngine.Object&gt;. A null func gives an action that
	/// ignores both the int and the object.
	/// </summary>
	public System.Action<int, UnityEngine.Object> System_Action_int_UnityEngine_Object(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0, UnityEngine.Object param1) =>
			{
			};
		}

		System.Action<int, UnityEngine.Object> result;

		if (!flag)
		{
			System_Action_int_UnityEngine_Object_Event target = new System_Action_int_UnityEngine_Object_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			System_Action_int_UnityEngine_Object_Event target = new System_Action_int_UnityEngine_Object_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_System_Action_int_UnityEngine_Object(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<int, UnityEngine.Object>), L, pos);
	}

	void Push_System_Action_int_UnityEngine_Object(System.IntPtr L, System.Action<int, UnityEngine.Object> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Same as the factory above, but the second parameter is UnityEngine.GameObject.
	/// Action&lt;int, GameObject&gt; is a distinct closed generic type, so it has its own wrapper,
	/// check and push methods.
	/// </summary>
	public System.Action<int, UnityEngine.GameObject> System_Action_int_UnityEngine_GameObject(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0, UnityEngine.GameObject param1) =>
			{
			};
		}

		System.Action<int, UnityEngine.GameObject> result;

		if (!flag)
		{
			System_Action_int_UnityEngine_GameObject_Event target = new System_Action_int_UnityEngine_GameObject_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			System_Action_int_UnityEngine_GameObject_Event target = new System_Action_int_UnityEngine_GameObject_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_System_Action_int_UnityEngine_GameObject(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<int, UnityEngine.GameObject>), L, pos);
	}

	void Push_System_Action_int_UnityEngine_GameObject(System.IntPtr L, System.Action<int, UnityEngine.GameObject> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOTween's DOGetter&lt;float&gt;. This is the first delegate in this file that
	/// returns a value, so the null fallback must produce a number instead of doing nothing.
	/// </summary>
	public DG.Tweening.Core.DOGetter<float> DG_Tweening_Core_DOGetter_float(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// With a null func, every call returns default(float), which is 0f. For example,
			// reading this getter twice in a row gives 0f and then 0f again, whatever state it was
			// meant to read.
			return () =>
			{
				return default(float);
			};
		}

		DG.Tweening.Core.DOGetter<float> result;

		if (!flag)
		{
			DG_Tweening_Core_DOGetter_float_Event target = new DG_Tweening_Core_DOGetter_float_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOGetter_float_Event target = new DG_Tweening_Core_DOGetter_float_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	/// <summary>
	/// The type check uses the closed DOGetter&lt;float&gt;. A DOGetter&lt;double&gt; or
	/// DOGetter&lt;int&gt; fails this check even though the shapes look alike.
	/// </summary>
	bool Check_DG_Tweening_Core_DOGetter_float(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<float>), L, pos);
	}

	void Push_DG_Tweening_Core_DOGetter_float(System.IntPtr L, DG.Tweening.Core.DOGetter<float> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOGetter&lt;double&gt;. It has the same structure as the float getter, with the
	/// DG_Tweening_Core_DOGetter_double_Event wrapper.
	/// </summary>
	public DG.Tweening.Core.DOGetter<double> DG_Tweening_Core_DOGetter_double(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback returns default(double), which is 0.0, on each call.
			return () =>
			{
				return default(double);
			};
		}

		DG.Tweening.Core.DOGetter<double> result;

		if (!flag)
		{
			DG_Tweening_Core_DOGetter_double_Event target = new DG_Tweening_Core_DOGetter_double_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOGetter_double_Event target = new DG_Tweening_Core_DOGetter_double_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOGetter_double(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<double>), L, pos);
	}

	void Push_DG_Tweening_Core_DOGetter_double(System.IntPtr L, DG.Tweening.Core.DOGetter<double> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOSetter&lt;double&gt;. It is the write-side counterpart of the getter above and
	/// takes the double to store.
	/// </summary>
	public DG.Tweening.Core.DOSetter<double> DG_Tweening_Core_DOSetter_double(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A null func gives a setter that discards the double it receives. Values written
			// through it are lost.
			return (double param0) =>
			{
			};
		}

		DG.Tweening.Core.DOSetter<double> result;

		if (!flag)
		{
			DG_Tweening_Core_DOSetter_double_Event target = new DG_Tweening_Core_DOSetter_double_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOSetter_double_Event target = new DG_Tweening_Core_DOSetter_double_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOSetter_double(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<double>), L, pos);
	}

	void Push_DG_Tweening_Core_DOSetter_double(System.IntPtr L, DG.Tweening.Core.DOSetter<double> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOGetter&lt;int&gt;, structured like the other getter factories.
	/// </summary>
	public DG.Tweening.Core.DOGetter<int> DG_Tweening_Core_DOGetter_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback getter returns default(int), which is 0, on each call.
			return () =>
			{
				return default(int);
			};
		}

		DG.Tweening.Core.DOGetter<int> result;

		if (!flag)
		{
			DG_Tweening_Core_DOGetter_int_Event target = new DG_Tweening_Core_DOGetter_int_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOGetter_int_Event target = new DG_Tweening_Core_DOGetter_int_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOGetter_int(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<int>), L, pos);
	}

	void Push_DG_Tweening_Core_DOGetter_int(System.IntPtr L, DG.Tweening.Core.DOGetter<int> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOSetter&lt;int&gt;. A null func yields a setter that drops the int it is
	/// passed.
	/// </summary>
	public DG.Tweening.Core.DOSetter<int> DG_Tweening_Core_DOSetter_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (int param0) =>
			{
			};
		}

		DG.Tweening.Core.DOSetter<int> result;

		if (!flag)
		{
			DG_Tweening_Core_DOSetter_int_Event target = new DG_Tweening_Core_DOSetter_int_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOSetter_int_Event target = new DG_Tweening_Core_DOSetter_int_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOSetter_int(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<int>), L, pos);
	}

	void Push_DG_Tweening_Core_DOSetter_int(System.IntPtr L, DG.Tweening.Core.DOSetter<int> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOGetter&lt;uint&gt;. It is separate from the int version because
	/// DOGetter&lt;uint&gt; is a different closed type with its own wrapper class.
	/// </summary>
	public DG.Tweening.Core.DOGetter<uint> DG_Tweening_Core_DOGetter_uint(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback returns default(uint), which is 0u.
			return () =>
			{
				return default(uint);
			};
		}

		DG.Tweening.Core.DOGetter<uint> result;

		if (!flag)
		{
			DG_Tweening_Core_DOGetter_uint_Event target = new DG_Tweening_Core_DOGetter_uint_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOGetter_uint_Event target = new DG_Tweening_Core_DOGetter_uint_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<uint>), L, pos);
	}

	void Push_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, DG.Tweening.Core.DOGetter<uint> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOSetter&lt;uint&gt;. A null func gives a setter that ignores its uint argument.
	/// </summary>
	public DG.Tweening.Core.DOSetter<uint> DG_Tweening_Core_DOSetter_uint(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (uint param0) =>
			{
			};
		}

		DG.Tweening.Core.DOSetter<uint> result;

		if (!flag)
		{
			DG_Tweening_Core_DOSetter_uint_Event target = new DG_Tweening_Core_DOSetter_uint_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOSetter_uint_Event target = new DG_Tweening_Core_DOSetter_uint_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<uint>), L, pos);
	}

	void Push_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, DG.Tweening.Core.DOSetter<uint> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for DOGetter&lt;long&gt;. It follows the same null, flag and wrapper pattern as the
	/// other getters in this file.
	/// </summary>
	public DG.Tweening.Core.DOGetter<long> DG_Tweening_Core_DOGetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback returns default(long), which is 0L, on each call.
			return () =>
			{
				return default(long);
			};
		}

		DG.Tweening.Core.DOGetter<long> result;

		if (!flag)
		{
			DG_Tweening_Core_DOGetter_long_Event target = new DG_Tweening_Core_DOGetter_long_Event(func);
			result = target.Call;
			target.method = result.Method;
		}
		else
		{
			DG_Tweening_Core_DOGetter_long_Event target = new DG_Tweening_Core_DOGetter_long_Event(func, self);
			result = target.CallWithSelf;
			target.method = result.Method;
		}

		return result;
	}

	bool Check_DG_Tweening_Core_DOGetter_long(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<long>), L, pos);
	}

	/// <summary>
	/// Pushes a DOGetter&lt;long&gt; onto L through the same ToLua.Push forwarding that every Push_
	/// method in this file uses.
	/// </summary>
	void Push_DG_Tweening_Core_DOGetter_long(System.IntPtr L, DG.Tweening.Core.DOGetter<long> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}
}
