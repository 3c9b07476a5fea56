// ToLua-generated LuaBinder parts not generated yet: the delegate constructors Bind registers (a Lua function,
// optionally with a self table, becomes the delegate; DelegateTraits makes it) and the preload openers.
using System;
using LuaInterface;

public static partial class LuaBinder
{
	static int Create<T>(IntPtr L) where T : Delegate
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			Delegate arg1 = count == 1 ? DelegateTraits<T>.Create(func) : DelegateTraits<T>.Create(func, ToLua.CheckLuaTable(L, 2));
			ToLua.Push(L, arg1);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Registers a preloaded wrap in its module on first use and leaves its class table on the stack.
	static int Open(IntPtr L, string module, Action<LuaState> register, Type type)
	{
		try
		{
			LuaState state = LuaState.Get(L);
			state.BeginPreModule(module);
			register(state);
			int reference = state.GetMetaReference(type);
			state.EndPreModule(L, reference);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	// Registers an enum as the generated enum wraps do: each value read-only, pushed as its EnumSettings
	// number (the type's block + value), IntToEnum, and the enum's check and push traits.
	internal static void RegEnum<T>(LuaState L) where T : struct, Enum
	{
		EnumSettings.type2KeyDict.TryGetValue(typeof(T), out int key);
		L.BeginEnum(typeof(T));
		foreach (string name in Enum.GetNames(typeof(T)))
		{
			long n = key + Convert.ToInt64(Enum.Parse(typeof(T), name));
			L.RegVar(name, x => { ToLua.Push(x, n); return 1; }, null);
		}
		L.RegFunction("IntToEnum", x => { ToLua.Push(x, key + (long)LuaDLL.lua_tonumber(x, 1)); return 1; });
		L.EndEnum();
		TypeTraits<T>.Check = (x, pos) => TypeChecker.CheckEnumType(typeof(T), x, pos);
		StackTraits<T>.Push = (x, v) => ToLua.Push(x, key + Convert.ToInt64(v));
	}

	static int UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L) => Create<UnityEngine.RectTransform.ReapplyDrivenProperties>(L);
	static int UnityEngine_UI_InputField_OnValidateInput(IntPtr L) => Create<UnityEngine.UI.InputField.OnValidateInput>(L);
	static int UnityEngine_Events_UnityAction(IntPtr L) => Create<UnityEngine.Events.UnityAction>(L);
	static int UnityEngine_Events_UnityAction_bool(IntPtr L) => Create<UnityEngine.Events.UnityAction<bool>>(L);
	static int UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L) => Create<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>(L);
	static int UnityEngine_Events_UnityAction_string(IntPtr L) => Create<UnityEngine.Events.UnityAction<string>>(L);
	static int UnityEngine_Events_UnityAction_int(IntPtr L) => Create<UnityEngine.Events.UnityAction<int>>(L);
	static int UnityEngine_Events_UnityAction_float(IntPtr L) => Create<UnityEngine.Events.UnityAction<float>>(L);
	static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L) => Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene,UnityEngine.SceneManagement.LoadSceneMode>>(L);
	static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L) => Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>>(L);
	static int UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L) => Create<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene,UnityEngine.SceneManagement.Scene>>(L);
	static int UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L) => Create<UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>>(L);
	static int UnityEngine_Canvas_WillRenderCanvases(IntPtr L) => Create<UnityEngine.Canvas.WillRenderCanvases>(L);
	static int UnityEngine_Camera_CameraCallback(IntPtr L) => Create<UnityEngine.Camera.CameraCallback>(L);
	static int UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L) => Create<UnityEngine.Application.AdvertisingIdentifierCallback>(L);
	static int UnityEngine_Application_LowMemoryCallback(IntPtr L) => Create<UnityEngine.Application.LowMemoryCallback>(L);
	static int UnityEngine_Application_LogCallback(IntPtr L) => Create<UnityEngine.Application.LogCallback>(L);
	static int UnityEngine_AudioClip_PCMReaderCallback(IntPtr L) => Create<UnityEngine.AudioClip.PCMReaderCallback>(L);
	static int UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L) => Create<UnityEngine.AudioClip.PCMSetPositionCallback>(L);
	static int Nirvana_ToggleClickHandler_PointerEventDelegate(IntPtr L) => Create<Nirvana.ToggleClickHandler.PointerEventDelegate>(L);
	static int Nirvana_EventTriggerListener_PointerEventDelegate(IntPtr L) => Create<Nirvana.EventTriggerListener.PointerEventDelegate>(L);
	static int Nirvana_EventTriggerListener_BaseEventDelegate(IntPtr L) => Create<Nirvana.EventTriggerListener.BaseEventDelegate>(L);
	static int Nirvana_EventTriggerListener_AxisEventDelegate(IntPtr L) => Create<Nirvana.EventTriggerListener.AxisEventDelegate>(L);
	static int Nirvana_ListView_GetCellDelegate(IntPtr L) => Create<Nirvana.ListView.GetCellDelegate>(L);
	static int Nirvana_ListView_CellCountDelegate(IntPtr L) => Create<Nirvana.ListView.CellCountDelegate>(L);
	static int Nirvana_ListView_GetCellSizeDelegate(IntPtr L) => Create<Nirvana.ListView.GetCellSizeDelegate>(L);
	static int Nirvana_ListView_RecycleCellDelegate(IntPtr L) => Create<Nirvana.ListView.RecycleCellDelegate>(L);
	static int EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate(IntPtr L) => Create<EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate>(L);
	static int EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate(IntPtr L) => Create<EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate>(L);
	static int EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate(IntPtr L) => Create<EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate>(L);
	static int EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate(IntPtr L) => Create<EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_DragHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.DragHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_TwistHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.TwistHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_PinchHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.PinchHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler>(L);
	static int HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler(IntPtr L) => Create<HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler>(L);
	static int ClickManager_ClickGroundDelegate(IntPtr L) => Create<ClickManager.ClickGroundDelegate>(L);
	static int UIDrag_DropCallBackAction(IntPtr L) => Create<UIDrag.DropCallBackAction>(L);
	static int ListViewDelegate_NumberOfCellsDelegate(IntPtr L) => Create<ListViewDelegate.NumberOfCellsDelegate>(L);
	static int ListViewDelegate_CellViewSizeDelegate(IntPtr L) => Create<ListViewDelegate.CellViewSizeDelegate>(L);
	static int ListViewDelegate_CellViewDelegate(IntPtr L) => Create<ListViewDelegate.CellViewDelegate>(L);
	static int ListViewCell_RefreshCell(IntPtr L) => Create<ListViewCell.RefreshCell>(L);
	static int ListViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L) => Create<ListViewSimpleDelegate.NumberOfCellsDelegate>(L);
	static int ListViewSimpleDelegate_CellSizeDelegate(IntPtr L) => Create<ListViewSimpleDelegate.CellSizeDelegate>(L);
	static int ListViewSimpleDelegate_CellRefreshDelegate(IntPtr L) => Create<ListViewSimpleDelegate.CellRefreshDelegate>(L);
	static int PageViewSimpleDelegate_NumberOfCellsDelegate(IntPtr L) => Create<PageViewSimpleDelegate.NumberOfCellsDelegate>(L);
	static int PageViewSimpleDelegate_CellRefreshDelegate(IntPtr L) => Create<PageViewSimpleDelegate.CellRefreshDelegate>(L);
	static int PageViewSimpleDelegate_CellRecycleDelegate(IntPtr L) => Create<PageViewSimpleDelegate.CellRecycleDelegate>(L);
	static int WebGLSocketNetClient_ReceiveMessageDelegate(IntPtr L) => Create<WebGLSocketNetClient.ReceiveMessageDelegate>(L);
	static int WebGLTouch_TouchStartHandler(IntPtr L) => Create<WebGLTouch.TouchStartHandler>(L);
	static int WebGLTouch_TouchDownHandler(IntPtr L) => Create<WebGLTouch.TouchDownHandler>(L);
	static int WebGLTouch_TouchUpHandler(IntPtr L) => Create<WebGLTouch.TouchUpHandler>(L);
	static int WebGLTouch_TouchCancelHandler(IntPtr L) => Create<WebGLTouch.TouchCancelHandler>(L);

	static int LuaOpen_UnityEngine_MeshRenderer(IntPtr L) => Open(L, "UnityEngine", UnityEngine_MeshRendererWrap.Register, typeof(UnityEngine.MeshRenderer));
	static int LuaOpen_UnityEngine_CharacterController(IntPtr L) => Open(L, "UnityEngine", UnityEngine_CharacterControllerWrap.Register, typeof(UnityEngine.CharacterController));
	static int LuaOpen_UnityEngine_CapsuleCollider(IntPtr L) => Open(L, "UnityEngine", UnityEngine_CapsuleColliderWrap.Register, typeof(UnityEngine.CapsuleCollider));
	static int LuaOpen_UnityEngine_Animation(IntPtr L) => Open(L, "UnityEngine", UnityEngine_AnimationWrap.Register, typeof(UnityEngine.Animation));
	static int LuaOpen_UnityEngine_AnimationClip(IntPtr L) => Open(L, "UnityEngine", UnityEngine_AnimationClipWrap.Register, typeof(UnityEngine.AnimationClip));
	static int LuaOpen_UnityEngine_AnimationState(IntPtr L) => Open(L, "UnityEngine", UnityEngine_AnimationStateWrap.Register, typeof(UnityEngine.AnimationState));
	static int LuaOpen_UnityEngine_SkinWeights(IntPtr L) => Open(L, "UnityEngine", UnityEngine_SkinWeightsWrap.Register, typeof(UnityEngine.SkinWeights));
}
