// ToLua-generated LuaBinder parts not generated yet: the delegate constructors Bind registers (a Lua function,
// optionally with a self table, becomes the delegate; DelegateTraits makes it) and the preload openers.
using System;
using LuaInterface;

public static partial class LuaBinder
{
	/// <summary>
	/// Shared body of every delegate constructor below. The Lua arguments sit on the stack, so
	/// lua_gettop gives their count. With exactly one argument the delegate wraps only the
	/// function. With two or more, argument 2 must be a table and any further arguments are
	/// ignored. With none, CheckLuaFunction has nothing to accept. The new delegate is the single
	/// value pushed, hence the return of 1. T fixes the exact delegate type, which matters because
	/// C# will not assign a delegate of one type to an event of another, even when both signatures
	/// match.
	/// </summary>
	private static int Create<T>(IntPtr L) where T : Delegate
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			// Worked cases: f(fn) gives count 1 and Create(func); f(fn, t) gives count 2 and
			// Create(func, t) with t checked as a table; f(fn, 5) also gives count 2, so
			// CheckLuaTable meets a number and the call fails.
			Delegate arg1 = count == 1 ? DelegateTraits<T>.Create(func) : DelegateTraits<T>.Create(func, ToLua.CheckLuaTable(L, 2));
			ToLua.Push(L, arg1);
			return 1;
		}
		catch (Exception e)
		{
			// Any C# exception from the try block goes to toluaL_exception instead of escaping
			// into native Lua code, and its return value stands as this function's result count.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Registers a preloaded wrap in its module on first use and leaves its class table on the stack.
	private static int Open(IntPtr L, string module, Action<LuaState> register, Type type)
	{
		try
		{
			// LuaState.Get maps the raw pointer back to the managed state, which the wrap's
			// Register method takes.
			LuaState state = LuaState.Get(L);
			state.BeginPreModule(module);
			// register has to run after BeginPreModule and before EndPreModule so that its class
			// is placed in module; only after it has run is the meta reference for type read and
			// handed to EndPreModule.
			register(state);
			int reference = state.GetMetaReference(type);
			state.EndPreModule(L, reference);
			return 1;
		}
		catch (Exception e)
		{
			// Same failure path as Create.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Registers an enum as the generated enum wraps do: each value read-only, pushed as its EnumSettings
	// number (the type's block + value), IntToEnum, and the enum's check and push traits.
	internal static void RegEnum<T>(LuaState L) where T : struct, Enum
	{
		// A type with no entry in type2KeyDict leaves key at 0, and its values are pushed
		// unchanged. With key 1000, a member of value 3 is pushed as 1003.
		EnumSettings.type2KeyDict.TryGetValue(typeof(T), out int key);
		L.BeginEnum(typeof(T));
		// Names are walked rather than values, so two names that share a value each get a
		// variable. Enum.Parse turns each name back into its value, and Convert.ToInt64 widens
		// whatever integer type the enum uses.
		foreach (string name in Enum.GetNames(typeof(T)))
		{
			long n = key + Convert.ToInt64(Enum.Parse(typeof(T), name));
			// n is declared inside the loop body, so each getter lambda captures its own number
			// instead of the one from the last pass; the getter pushes it as one result.
			L.RegVar(name, x => { ToLua.Push(x, n); return 1; }, null);
		}
		// IntToEnum takes argument 1 as a Lua number, truncates it to long and adds key, with no
		// test that a member has that value. With key 1000, IntToEnum(2.7) gives 1002, and an
		// argument that is not a number reads as 0 and gives key itself.
		L.RegFunction("IntToEnum", x => { ToLua.Push(x, key + (long)LuaDLL.lua_tonumber(x, 1)); return 1; });
		L.EndEnum();
		// Checking a stack slot as T now goes through CheckEnumType. Pushing a T sends the number
		// key + value, the same number its named variable yields, so values read and written agree
		// on the offset.
		TypeTraits<T>.Check = (x, pos) => TypeChecker.CheckEnumType(typeof(T), x, pos);
		StackTraits<T>.Push = (x, v) => ToLua.Push(x, key + Convert.ToInt64(v));
	}

	/// <summary>
	/// MonoPInvokeCallback lets a static method be handed to native Lua as a callback under
	/// ahead-of-time builds such as IL2CPP; every constructor and opener below carries it. Each
	/// constructor does nothing but name the delegate type for Create.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L)
	{
		return Create<UnityEngine.RectTransform.ReapplyDrivenProperties>(L);
	}

	/// <summary>
	/// OnValidateInput receives the text, the char index and the added char, and returns the char
	/// InputField inserts. Unlike the UnityAction forms, the delegate made here has a result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_UI_InputField_OnValidateInput(IntPtr L)
	{
		return Create<UnityEngine.UI.InputField.OnValidateInput>(L);
	}

	/// <summary>
	/// The UnityAction forms cover UnityEvents with no argument and with one bool, Vector2, string,
	/// int or float argument, as sent by Button.onClick, Toggle.onValueChanged,
	/// ScrollRect.onValueChanged, InputField edits, Dropdown.onValueChanged and
	/// Slider.onValueChanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_bool(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<bool>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_string(IntPtr L)
	{
		// UnityAction<string> is the type InputFieldExtensions.AddEndEditListener takes, so a Lua
		// function built here can be passed to it.
		return Create<UnityEngine.Events.UnityAction<string>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_int(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<int>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_float(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<float>>(L);
	}

	/// <summary>
	/// The three scene forms fit SceneManager.sceneLoaded (scene and load mode), sceneUnloaded
	/// (scene) and activeSceneChanged (previous and new active scene).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene,UnityEngine.SceneManagement.LoadSceneMode>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene,UnityEngine.SceneManagement.Scene>>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L)
	{
		return Create<UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>>(L);
	}

	/// <summary>
	/// Canvas.willRenderCanvases raises this before canvases are rendered.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Canvas_WillRenderCanvases(IntPtr L)
	{
		return Create<UnityEngine.Canvas.WillRenderCanvases>(L);
	}

	/// <summary>
	/// Camera.onPreCull, onPreRender and onPostRender pass the camera through this type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Camera_CameraCallback(IntPtr L)
	{
		return Create<UnityEngine.Camera.CameraCallback>(L);
	}

	/// <summary>
	/// Application.RequestAdvertisingIdentifierAsync answers through this type with the id, whether
	/// tracking is enabled and an error message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L)
	{
		return Create<UnityEngine.Application.AdvertisingIdentifierCallback>(L);
	}

	/// <summary>
	/// Application.lowMemory raises this when the device runs short of memory.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Application_LowMemoryCallback(IntPtr L)
	{
		return Create<UnityEngine.Application.LowMemoryCallback>(L);
	}

	/// <summary>
	/// Application.logMessageReceived passes the message, the stack trace and the LogType through
	/// this type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_Application_LogCallback(IntPtr L)
	{
		return Create<UnityEngine.Application.LogCallback>(L);
	}

	/// <summary>
	/// AudioClip.Create takes this to fill a float sample buffer on demand, and takes the position
	/// callback below to learn the new read position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_AudioClip_PCMReaderCallback(IntPtr L)
	{
		return Create<UnityEngine.AudioClip.PCMReaderCallback>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L)
	{
		return Create<UnityEngine.AudioClip.PCMSetPositionCallback>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_ToggleClickHandler_PointerEventDelegate(IntPtr L)
	{
		return Create<Nirvana.ToggleClickHandler.PointerEventDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_EventTriggerListener_PointerEventDelegate(IntPtr L)
	{
		return Create<Nirvana.EventTriggerListener.PointerEventDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_EventTriggerListener_BaseEventDelegate(IntPtr L)
	{
		return Create<Nirvana.EventTriggerListener.BaseEventDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_EventTriggerListener_AxisEventDelegate(IntPtr L)
	{
		return Create<Nirvana.EventTriggerListener.AxisEventDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_ListView_GetCellDelegate(IntPtr L)
	{
		return Create<Nirvana.ListView.GetCellDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_ListView_CellCountDelegate(IntPtr L)
	{
		return Create<Nirvana.ListView.CellCountDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_ListView_GetCellSizeDelegate(IntPtr L)
	{
		return Create<Nirvana.ListView.GetCellSizeDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Nirvana_ListView_RecycleCellDelegate(IntPtr L)
	{
		return Create<Nirvana.ListView.RecycleCellDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate(IntPtr L)
	{
		return Create<EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate(IntPtr L)
	{
		return Create<EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate(IntPtr L)
	{
		return Create<EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate(IntPtr L)
	{
		return Create<EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate>(L);
	}

	/// <summary>
	/// Every EasyTouch handler type gets its own constructor because Create builds a delegate of
	/// exactly that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DragHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.DragHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TwistHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.TwistHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.PinchHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler(IntPtr L)
	{
		return Create<HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickManager_ClickGroundDelegate(IntPtr L)
	{
		return Create<ClickManager.ClickGroundDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UIDrag_DropCallBackAction(IntPtr L)
	{
		return Create<UIDrag.DropCallBackAction>(L);
	}

	/// <summary>
	/// The three ListViewDelegate forms fit its numberOfCellsDel, cellViewSizeDel and cellViewDel
	/// fields. GetNumberOfCells, GetCellViewSize and GetCellView call these with the scroller's
	/// dataIndex and cellIndex.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewDelegate_NumberOfCellsDelegate(IntPtr L)
	{
		return Create<ListViewDelegate.NumberOfCellsDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewDelegate_CellViewSizeDelegate(IntPtr L)
	{
		return Create<ListViewDelegate.CellViewSizeDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewDelegate_CellViewDelegate(IntPtr L)
	{
		return Create<ListViewDelegate.CellViewDelegate>(L);
	}

	/// <summary>
	/// A RefreshCell made here fits ListViewCell.refreshCell, which RefreshCellView invokes with
	/// the cell and its dataIndex. ListViewSimpleDelegate sets that field to its own RefreshCell in
	/// GetCellView and CreateCell, overwriting any value put there earlier.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewCell_RefreshCell(IntPtr L)
	{
		return Create<ListViewCell.RefreshCell>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L)
	{
		return Create<ListViewSimpleDelegate.NumberOfCellsDelegate>(L);
	}

	/// <summary>
	/// CellSizeDelegate may be left null. With a cell prefab rect of 300 x 80, GetCellViewSize then
	/// gives 80 on a vertical scroller or one with no ScrollRect, and 300 when ScrollRect.vertical
	/// is false.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewSimpleDelegate_CellSizeDelegate(IntPtr L)
	{
		return Create<ListViewSimpleDelegate.CellSizeDelegate>(L);
	}

	/// <summary>
	/// CellRefreshDelegate runs when GetCellView hands out a recycled cell and again from
	/// RefreshCellView, so the same cell object can reach it with a different dataIndex each time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ListViewSimpleDelegate_CellRefreshDelegate(IntPtr L)
	{
		return Create<ListViewSimpleDelegate.CellRefreshDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PageViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L)
	{
		return Create<PageViewSimpleDelegate.NumberOfCellsDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PageViewSimpleDelegate_CellRefreshDelegate(IntPtr L)
	{
		return Create<PageViewSimpleDelegate.CellRefreshDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PageViewSimpleDelegate_CellRecycleDelegate(IntPtr L)
	{
		return Create<PageViewSimpleDelegate.CellRecycleDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WebGLSocketNetClient_ReceiveMessageDelegate(IntPtr L)
	{
		return Create<WebGLSocketNetClient.ReceiveMessageDelegate>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WebGLTouch_TouchStartHandler(IntPtr L)
	{
		return Create<WebGLTouch.TouchStartHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WebGLTouch_TouchDownHandler(IntPtr L)
	{
		return Create<WebGLTouch.TouchDownHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WebGLTouch_TouchUpHandler(IntPtr L)
	{
		return Create<WebGLTouch.TouchUpHandler>(L);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int WebGLTouch_TouchCancelHandler(IntPtr L)
	{
		return Create<WebGLTouch.TouchCancelHandler>(L);
	}

	/// <summary>
	/// Each opener passes its wrap's Register and the matching Unity type to Open with the module
	/// "UnityEngine". The typeof must name the class that Register declares, since Open reads the
	/// meta reference of that type after registration.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_MeshRenderer(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_MeshRendererWrap.Register, typeof(UnityEngine.MeshRenderer));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_CharacterController(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_CharacterControllerWrap.Register, typeof(UnityEngine.CharacterController));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_CapsuleCollider(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_CapsuleColliderWrap.Register, typeof(UnityEngine.CapsuleCollider));
	}

	/// <summary>
	/// Animation, AnimationClip and AnimationState have separate openers, and each one calls only
	/// its own Register, so opening one does not register the others.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_Animation(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_AnimationWrap.Register, typeof(UnityEngine.Animation));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_AnimationClip(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_AnimationClipWrap.Register, typeof(UnityEngine.AnimationClip));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_AnimationState(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_AnimationStateWrap.Register, typeof(UnityEngine.AnimationState));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LuaOpen_UnityEngine_SkinWeights(IntPtr L)
	{
		return Open(L, "UnityEngine", UnityEngine_SkinWeightsWrap.Register, typeof(UnityEngine.SkinWeights));
	}
}
