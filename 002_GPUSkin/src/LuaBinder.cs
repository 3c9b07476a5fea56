/*
 * Builds the script-side view of the C# world in one synchronous pass over a ToLua state. It opens
 * the global module, registers wrap classes and delegate-constructor functions into nested module
 * tables that mirror C# namespaces and enclosing types, and closes every module it opened.
 * Placement is purely positional: each Register or RegFunction call lands in whichever module is
 * innermost when it runs, so every BeginModule must be matched by an EndModule in the right order.
 * After the eager part, a handful of engine types are only queued as preloads, and the real time
 * the whole pass took is logged at the end.
 */
using System;
using LuaInterface;

public static partial class LuaBinder {
	/// <summary>
	/// Expects a live state. A null L throws at the first BeginModule, before anything is
	/// registered. Nothing here guards against a second call; each call repeats every registration
	/// on the same state.
	/// </summary>
	public static void Bind(LuaState L)
	{
		// realtimeSinceStartup keeps advancing inside a single frame, while Time.time stays fixed
		// for the whole frame. That makes the difference taken at the end measure the cost of this
		// call itself, in seconds.
		float start_time = UnityEngine.Time.realtimeSinceStartup;
		// A null name opens the global table itself. Everything up to the matching EndModule just
		// before the preload block is placed at the top level, whatever namespace-like prefix the
		// wrap's name carries.
		L.BeginModule(null);
		ProjectileWrap.Register(L);
		DropdownExWrap.Register(L);
		UtilU3dWrap.Register(L);
		MoveableObjectWrap.Register(L);
		CameraFollowWrap.Register(L);
		ClickManagerWrap.Register(L);
		ClickableObjectWrap.Register(L);
		ActorAttachmentWrap.Register(L);
		AttachObjectWrap.Register(L);
		FollowTargetWrap.Register(L);
		CGControllerWrap.Register(L);
		CameraFollow2Wrap.Register(L);
		FazhenWrap.Register(L);
		MipmapControlWrap.Register(L);
		UIJoystickWrap.Register(L);
		FPSSamplerWrap.Register(L);
		ActorFadeoutWrap.Register(L);
		ActorAttachEffectWrap.Register(L);
		GameLayersWrap.Register(L);
		CameraShakeWrap.Register(L);
		// These Nirvana-prefixed wraps share the open global module. Only the few registered after
		// the later Nirvana BeginModule sit inside a Nirvana table, so the two groups live in
		// different places for script.
		Nirvana_SchedulerWrap.Register(L);
		Nirvana_UINameTableWrap.Register(L);
		Nirvana_UINameTable_BindPairWrap.Register(L);
		Nirvana_SignalHandleWrap.Register(L);
		Nirvana_AccordionElementWrap.Register(L);
		Nirvana_EventTriggerListenerWrap.Register(L);
		Nirvana_UIGrayscaleWrap.Register(L);
		Nirvana_MinimapCameraWrap.Register(L);
		Nirvana_RichTextGroup2Wrap.Register(L);
		NodePrefabListWrap.Register(L);
		NodePrefabElementWrap.Register(L);
		SceneOptimizeMgrWrap.Register(L);
		OverrideOrderGroupMgrWrap.Register(L);
		TrailRendererControllerWrap.Register(L);
		LuaUInt64Wrap.Register(L);
		Nirvana_EffectControlWrap.Register(L);
		Nirvana_DeviceToolWrap.Register(L);
		Nirvana_NetWorkStateWrap.Register(L);
		Nirvana_WebViewWrap.Register(L);
		Nirvana_AudioRecorderWrap.Register(L);
		Nirvana_AudioGVoiceWrap.Register(L);
		Nirvana_AudioPlayerWrap.Register(L);
		Nirvana_ImagePickerWrap.Register(L);
		Nirvana_PageViewWrap.Register(L);
		Nirvana_QualityConfigWrap.Register(L);
		Nirvana_QualityControlActiveWrap.Register(L);
		Nirvana_ChannelAgentWrap.Register(L);
		Nirvana_ChannelUserInfoWrap.Register(L);
		Nirvana_LocalNotificationWrap.Register(L);
		Nirvana_LocalNotification_CalendarUnitWrap.Register(L);
		Nirvana_UIGradientWrap.Register(L);
		Nirvana_AudioItemWrap.Register(L);
		Nirvana_AudioSourcePoolWrap.Register(L);
		Nirvana_ClipboardToolWrap.Register(L);
		Nirvana_ImageToolWrap.Register(L);
		MD5Wrap.Register(L);
		MD52Wrap.Register(L);
		StringUtilWrap.Register(L);
		UIDragWrap.Register(L);
		ListViewDelegateWrap.Register(L);
		ListViewCellWrap.Register(L);
		ListViewPageScrollWrap.Register(L);
		ListViewPageScroll2Wrap.Register(L);
		ListViewSimpleDelegateWrap.Register(L);
		PageViewSimpleDelegateWrap.Register(L);
		LoopScrollViewWrap.Register(L);
		GameRootWrap.Register(L);
		GridFindWayWrap.Register(L);
		// The touch library's main class and gesture type are registered at the top level here.
		// Its SwipeDirection enum is attached later by a separate top-level EasyTouch module. Its
		// handler delegates go under HedgehogTeam.EasyTouch.EasyTouch, so script reaches the same
		// library through more than one path.
		HedgehogTeam_EasyTouch_EasyTouchWrap.Register(L);
		HedgehogTeam_EasyTouch_GestureWrap.Register(L);
		ApplicationBrightnessWrap.Register(L);
		RuntimeAssetHelperWrap.Register(L);
		EditorResourceMgrWrap.Register(L);
		CharacterGhostWrap.Register(L);
		SrpEngine_StreamingAssetsWrap.Register(L);
		UIEffectWrap.Register(L);
		ActorRenderWrap.Register(L);
		UIOverrideOrderWrap.Register(L);
		UI3DModelWrap.Register(L);
		MeshSpriteWrap.Register(L);
		BackgroundDomeWrap.Register(L);
		UIGreyWrap.Register(L);
		RuntimeGUIMgrWrap.Register(L);
		ShadowProjectorWrap.Register(L);
		CameraSnapshotWrap.Register(L);
		UI3DShadowWrap.Register(L);
		RuntimeAssetHelper_WriteHandleWrap.Register(L);
		// An engine enum registered while only the global module is open, so it does not sit with
		// the other engine types that go inside the UnityEngine module further down.
		UnityEngine_AnimatorCullingModeWrap.Register(L);
		SafeAreaAdpaterWrap.Register(L);
		FloatTweenWrap.Register(L);
		BonesWrap.Register(L);
		BindBonesWrap.Register(L);
		MaterialMgrWrap.Register(L);
		// The web-platform run that follows mixes plain names with SrpEngine_WebGL_ prefixed
		// wraps. All of them land in the open global module; the SrpEngine.WebGL module opened
		// later holds only a setting type, an attach type and the net-client delegate entries.
		WebGLChannelAgentWrap.Register(L);
		SrpEngine_WebGL_WebGLLoadUtilityWrap.Register(L);
		SrpEngine_WebGL_WebGLLoadUtility_LoadPriorityWrap.Register(L);
		SrpEngine_WebGL_WebGLLoadUtility_LoadResultWrap.Register(L);
		SrpEngine_WebGL_WebGLPlatSettingWrap.Register(L);
		WebGLDeviceWrap.Register(L);
		SrpEngine_Modules_SRPEffectWrap.Register(L);
		// A UI engine type registered in the flat global list, apart from the UnityEngine.UI
		// module where the other UI controls are registered.
		UnityEngine_UI_CanvasScalerWrap.Register(L);
		WebGLAnalyzeAdapterWrap.Register(L);
		WebGLWXAudioWrap.Register(L);
		WebGLWXAudioSettingWrap.Register(L);
		SrpEngine_WebGL_WebGLWebAudio_AudioSourceItemWrap.Register(L);
		SrpEngine_WebGL_WebGLWebAudioWrap.Register(L);
		WebGLHWQuickAudioWrap.Register(L);
		WebGLOPPOAudioWrap.Register(L);
		WebGLByteGameAudioWrap.Register(L);
		SrpEngine_WebGL_WebGLBundleCacheWrap.Register(L);
		WXKeyboardInputWrap.Register(L);
		WXRewardedVideoWrap.Register(L);
		PCPlatformWrap.Register(L);
		SrpEngine_WebGL_RawImageAttachWrap.Register(L);
		SrpEngine_WebGL_ImageAttachWrap.Register(L);
		WebGLSocketNetClientWrap.Register(L);
		SrpEngine_WebGL_BaseNetClientWrap.Register(L);
		ActorAnimControllerWrap.Register(L);
		WebGLTouchWrap.Register(L);
		SrpEngine_WebGL_AssetLoadPoolsWrap.Register(L);
		SrpEngine_WebGL_WebGLMemoryWrap.Register(L);
		SrpEngine_WebGL_GameObjectsWrap.Register(L);
		SrpEngine_WebGL_SceneLoadsWrap.Register(L);
		SrpEngine_WebGL_ShaderWarmupWrap.Register(L);
		SrpEngine_WebGL_TextWarmupWrap.Register(L);
		SrpEngine_WebGL_StringPoolWrap.Register(L);
		ToluaCallWrap.Register(L);
		SrpEngine_WebGL_WebGLGameEngineEventWrap.Register(L);
		SrpEngine_WebGL_WebGLPreLoadWrap.Register(L);
		SrpEngine_WebGL_WebGLStealLoadWrap.Register(L);
		WebGLPlayerPrefsWrap.Register(L);
		WebGLJSUtilityWrap.Register(L);
		SrpEngine_RenderTexturesWrap.Register(L);
		WebGLProfileServerWrap.Register(L);
		WeChatWASM_DeviceInfoWrap.Register(L);
		EncryptMgrWrap.Register(L);
		GPUSkin_ActorGPUSkinPlayerWrap.Register(L);
		ShowFPSWrap.Register(L);
		CameraFadeInAndOutWrap.Register(L);
		AttachTransformWrap.Register(L);
		UIAttachNameWrap.Register(L);
		UIFollowTargetWrap.Register(L);
		YYWaveEffectWrap.Register(L);
		OptimizeShaderKeywordAssetWrap.Register(L);
		WebGLEmbedLuaProfileWrap.Register(L);
		ReportMgrWrap.Register(L);
		SrpEngine_WebGL_MainCameraCullUIWrap.Register(L);
		PostEffectHelperWrap.Register(L);
		WXGameClubWrap.Register(L);
		EmbedWebViewWrap.Register(L);
		UIFollowDistanceWrap.Register(L);
		AreaGradientSettingWrap.Register(L);
		AreaGradientObjSettingWrap.Register(L);
		SrpEngine_WebGL_UIBaseViewWrap.Register(L);
		SrpEngine_AnimatorUtilityWrap.Register(L);
		// Last eager registration at top level before nesting starts. A wrap appended to this flat
		// list has to stay above the next BeginModule to keep its top-level placement; below it,
		// the wrap would fall inside UnityEngine.
		PostEffectBaseWrap.Register(L);
		// Opens UnityEngine inside the global table. Its EndModule comes only after all the engine
		// submodules, so UI, Events, EventSystems, SceneManagement, Audio and Playables resolve
		// from script as UnityEngine.UI, UnityEngine.Events and so on.
		L.BeginModule("UnityEngine");
		UnityEngine_LogTypeWrap.Register(L);
		UnityEngine_RectTransformWrap.Register(L);
		UnityEngine_CanvasWrap.Register(L);
		UnityEngine_TextAnchorWrap.Register(L);
		UnityEngine_CanvasGroupWrap.Register(L);
		UnityEngine_RectWrap.Register(L);
		UnityEngine_AnimatorStateInfoWrap.Register(L);
		UnityEngine_RuntimePlatformWrap.Register(L);
		UnityEngine_RectTransformUtilityWrap.Register(L);
		UnityEngine_ScriptableObjectWrap.Register(L);
		UnityEngine_DebugWrap.Register(L);
		UnityEngine_PrimitiveTypeWrap.Register(L);
		UnityEngine_SystemInfoWrap.Register(L);
		UnityEngine_TextMeshWrap.Register(L);
		UnityEngine_RectOffsetWrap.Register(L);
		UnityEngine_SpriteWrap.Register(L);
		UnityEngine_SpriteRendererWrap.Register(L);
		UnityEngine_ReflectionProbeWrap.Register(L);
		UnityEngine_WWWFormWrap.Register(L);
		UnityEngine_ComponentWrap.Register(L);
		UnityEngine_TransformWrap.Register(L);
		UnityEngine_MaterialWrap.Register(L);
		UnityEngine_CameraWrap.Register(L);
		UnityEngine_LineRendererWrap.Register(L);
		UnityEngine_TextAssetWrap.Register(L);
		UnityEngine_BehaviourWrap.Register(L);
		UnityEngine_MonoBehaviourWrap.Register(L);
		UnityEngine_GameObjectWrap.Register(L);
		UnityEngine_ApplicationWrap.Register(L);
		UnityEngine_ThreadPriorityWrap.Register(L);
		UnityEngine_PhysicsWrap.Register(L);
		UnityEngine_ColliderWrap.Register(L);
		UnityEngine_TimeWrap.Register(L);
		UnityEngine_TextureWrap.Register(L);
		UnityEngine_Texture2DWrap.Register(L);
		UnityEngine_RendererWrap.Register(L);
		UnityEngine_WWWWrap.Register(L);
		UnityEngine_ScreenWrap.Register(L);
		UnityEngine_CameraClearFlagsWrap.Register(L);
		UnityEngine_AudioClipWrap.Register(L);
		UnityEngine_ParticleSystemWrap.Register(L);
		UnityEngine_AsyncOperationWrap.Register(L);
		UnityEngine_LightTypeWrap.Register(L);
		UnityEngine_AnimatorWrap.Register(L);
		UnityEngine_RuntimeAnimatorControllerWrap.Register(L);
		UnityEngine_InputWrap.Register(L);
		UnityEngine_KeyCodeWrap.Register(L);
		UnityEngine_SkinnedMeshRendererWrap.Register(L);
		UnityEngine_SpaceWrap.Register(L);
		UnityEngine_AnimationBlendModeWrap.Register(L);
		UnityEngine_QueueModeWrap.Register(L);
		UnityEngine_PlayModeWrap.Register(L);
		UnityEngine_WrapModeWrap.Register(L);
		UnityEngine_RenderSettingsWrap.Register(L);
		UnityEngine_ResourcesWrap.Register(L);
		UnityEngine_SkinQualityWrap.Register(L);
		UnityEngine_TrackedReferenceWrap.Register(L);
		// Reopens the name of the RectTransform class registered earlier in this module. The Edge
		// enum and the ReapplyDrivenProperties entry therefore become
		// UnityEngine.RectTransform.Edge and UnityEngine.RectTransform.ReapplyDrivenProperties.
		L.BeginModule("RectTransform");
		UnityEngine_RectTransform_EdgeWrap.Register(L);
		// Delegate types get a function entry instead of a wrap class. Script calls the entry with
		// one of its functions to get a C# delegate of that type, which it can then hand to engine
		// APIs; the same pattern holds for every RegFunction below.
		L.RegFunction("ReapplyDrivenProperties", new LuaCSFunction(UnityEngine_RectTransform_ReapplyDrivenProperties));
		L.EndModule();
		// A submodule holding only the ConstraintSource struct, giving script
		// UnityEngine.Animations.ConstraintSource.
		L.BeginModule("Animations");
		UnityEngine_Animations_ConstraintSourceWrap.Register(L);
		L.EndModule();
		// Opens UnityEngine.UI. It stays open through the per-control submodules below and is
		// closed just before Events, which keeps Events a sibling of UI rather than a child of it.
		L.BeginModule("UI");
		UnityEngine_UI_GridLayoutGroupWrap.Register(L);
		UnityEngine_UI_SelectableWrap.Register(L);
		UnityEngine_UI_GraphicWrap.Register(L);
		UnityEngine_UI_MaskableGraphicWrap.Register(L);
		UnityEngine_UI_ButtonWrap.Register(L);
		UnityEngine_UI_ToggleWrap.Register(L);
		UnityEngine_UI_ToggleGroupWrap.Register(L);
		UnityEngine_UI_TextWrap.Register(L);
		UnityEngine_UI_ImageWrap.Register(L);
		UnityEngine_UI_OutlineWrap.Register(L);
		UnityEngine_UI_ScrollRectWrap.Register(L);
		UnityEngine_UI_InputFieldWrap.Register(L);
		UnityEngine_UI_DropdownWrap.Register(L);
		UnityEngine_UI_SliderWrap.Register(L);
		UnityEngine_UI_LayoutRebuilderWrap.Register(L);
		UnityEngine_UI_LayoutElementWrap.Register(L);
		UnityEngine_UI_HorizontalLayoutGroupWrap.Register(L);
		UnityEngine_UI_VerticalLayoutGroupWrap.Register(L);
		UnityEngine_UI_ShadowWrap.Register(L);
		UnityEngine_UI_BaseMeshEffectWrap.Register(L);
		UnityEngine_UI_GraphicRaycasterWrap.Register(L);
		UnityEngine_UI_RectMask2DWrap.Register(L);
		UnityEngine_UI_RawImageWrap.Register(L);
		UnityEngine_UI_LayoutGroupWrap.Register(L);
		UnityEngine_UI_HorizontalOrVerticalLayoutGroupWrap.Register(L);
		// Each control gets a small submodule named after its class so that its nested enum or
		// event type sits under it, as in UnityEngine.UI.Button.ButtonClickedEvent. Each one is
		// closed before the next opens; dropping one EndModule here would nest Toggle inside
		// Button.
		L.BeginModule("Selectable");
		UnityEngine_UI_Selectable_TransitionWrap.Register(L);
		L.EndModule();
		L.BeginModule("Button");
		UnityEngine_UI_Button_ButtonClickedEventWrap.Register(L);
		L.EndModule();
		L.BeginModule("Toggle");
		UnityEngine_UI_Toggle_ToggleEventWrap.Register(L);
		L.EndModule();
		L.BeginModule("Image");
		UnityEngine_UI_Image_TypeWrap.Register(L);
		L.EndModule();
		L.BeginModule("ScrollRect");
		UnityEngine_UI_ScrollRect_ScrollRectEventWrap.Register(L);
		L.EndModule();
		L.BeginModule("InputField");
		UnityEngine_UI_InputField_SubmitEventWrap.Register(L);
		UnityEngine_UI_InputField_OnChangeEventWrap.Register(L);
		// Lets script build the per-character filter that InputField.onValidateInput takes: a
		// delegate that receives the text, the insert index and the added char, and returns the
		// char to keep.
		L.RegFunction("OnValidateInput", new LuaCSFunction(UnityEngine_UI_InputField_OnValidateInput));
		L.EndModule();
		L.BeginModule("Dropdown");
		UnityEngine_UI_Dropdown_OptionDataWrap.Register(L);
		UnityEngine_UI_Dropdown_DropdownEventWrap.Register(L);
		L.EndModule();
		L.BeginModule("Slider");
		UnityEngine_UI_Slider_SliderEventWrap.Register(L);
		L.EndModule();
		// Closes UI; the EndModule just before it closed Slider. The count matters: with one
		// EndModule too few, every later engine submodule would end up under UnityEngine.UI.
		L.EndModule();
		// Generic UnityEvent types are registered once per argument type: none, bool, Vector2,
		// string, int and float. Each has a matching UnityAction entry below, so script can attach
		// listeners to every event kind it uses.
		L.BeginModule("Events");
		UnityEngine_Events_UnityEventBaseWrap.Register(L);
		UnityEngine_Events_UnityEventWrap.Register(L);
		UnityEngine_Events_UnityEvent_boolWrap.Register(L);
		UnityEngine_Events_UnityEvent_UnityEngine_Vector2Wrap.Register(L);
		UnityEngine_Events_UnityEvent_stringWrap.Register(L);
		UnityEngine_Events_UnityEvent_intWrap.Register(L);
		UnityEngine_Events_UnityEvent_floatWrap.Register(L);
		L.RegFunction("UnityAction", new LuaCSFunction(UnityEngine_Events_UnityAction));
		L.RegFunction("UnityAction_bool", new LuaCSFunction(UnityEngine_Events_UnityAction_bool));
		L.RegFunction("UnityAction_UnityEngine_Vector2", new LuaCSFunction(UnityEngine_Events_UnityAction_UnityEngine_Vector2));
		L.RegFunction("UnityAction_string", new LuaCSFunction(UnityEngine_Events_UnityAction_string));
		L.RegFunction("UnityAction_int", new LuaCSFunction(UnityEngine_Events_UnityAction_int));
		L.RegFunction("UnityAction_float", new LuaCSFunction(UnityEngine_Events_UnityAction_float));
		// The three scene entries match the delegate shapes of SceneManager.sceneLoaded (Scene
		// plus LoadSceneMode), sceneUnloaded (Scene) and activeSceneChanged (two Scenes). Their
		// argument types are registered in SceneManagement below.
		L.RegFunction("UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode", new LuaCSFunction(UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode));
		L.RegFunction("UnityAction_UnityEngine_SceneManagement_Scene", new LuaCSFunction(UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene));
		L.RegFunction("UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene", new LuaCSFunction(UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene));
		L.RegFunction("UnityAction_UnityEngine_SpriteRenderer", new LuaCSFunction(UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer));
		L.EndModule();
		// Event-data types that pointer, base and axis callbacks receive. The
		// Nirvana.EventTriggerListener delegate entries below are named for the same three kinds.
		L.BeginModule("EventSystems");
		UnityEngine_EventSystems_UIBehaviourWrap.Register(L);
		UnityEngine_EventSystems_AbstractEventDataWrap.Register(L);
		UnityEngine_EventSystems_EventTriggerWrap.Register(L);
		UnityEngine_EventSystems_PointerEventDataWrap.Register(L);
		UnityEngine_EventSystems_BaseEventDataWrap.Register(L);
		UnityEngine_EventSystems_AxisEventDataWrap.Register(L);
		UnityEngine_EventSystems_BaseRaycasterWrap.Register(L);
		L.EndModule();
		// Adds SceneManager along with the Scene and LoadSceneMode types that the scene
		// UnityAction entries above take as arguments.
		L.BeginModule("SceneManagement");
		UnityEngine_SceneManagement_SceneManagerWrap.Register(L);
		UnityEngine_SceneManagement_LoadSceneModeWrap.Register(L);
		UnityEngine_SceneManagement_SceneWrap.Register(L);
		L.EndModule();
		L.BeginModule("Audio");
		UnityEngine_Audio_AudioMixerWrap.Register(L);
		L.EndModule();
		L.BeginModule("Playables");
		UnityEngine_Playables_PlayableDirectorWrap.Register(L);
		UnityEngine_Playables_PlayStateWrap.Register(L);
		L.EndModule();
		// This block and the next three reopen classes already registered in UnityEngine only to
		// hang delegate types on them: Canvas.willRenderCanvases, Camera's per-camera callbacks,
		// Application's advertising-id, low-memory and log-message callbacks, and AudioClip's
		// streaming read and seek callbacks.
		L.BeginModule("Canvas");
		L.RegFunction("WillRenderCanvases", new LuaCSFunction(UnityEngine_Canvas_WillRenderCanvases));
		L.EndModule();
		L.BeginModule("Camera");
		L.RegFunction("CameraCallback", new LuaCSFunction(UnityEngine_Camera_CameraCallback));
		L.EndModule();
		L.BeginModule("Application");
		L.RegFunction("AdvertisingIdentifierCallback", new LuaCSFunction(UnityEngine_Application_AdvertisingIdentifierCallback));
		L.RegFunction("LowMemoryCallback", new LuaCSFunction(UnityEngine_Application_LowMemoryCallback));
		L.RegFunction("LogCallback", new LuaCSFunction(UnityEngine_Application_LogCallback));
		L.EndModule();
		L.BeginModule("AudioClip");
		L.RegFunction("PCMReaderCallback", new LuaCSFunction(UnityEngine_AudioClip_PCMReaderCallback));
		L.RegFunction("PCMSetPositionCallback", new LuaCSFunction(UnityEngine_AudioClip_PCMSetPositionCallback));
		L.EndModule();
		// Closes UnityEngine. The module opened next is back in the global table, as a sibling of
		// UnityEngine.
		L.EndModule();
		// Opens a Nirvana table for a small set of wraps, separate from the Nirvana-prefixed wraps
		// already placed at the top level.
		L.BeginModule("Nirvana");
		Nirvana_CircleImageWrap.Register(L);
		Nirvana_ListViewWrap.Register(L);
		Nirvana_LoadRawImageURLWrap.Register(L);
		// Generic singleton instantiations for two managers whose plain wraps were registered in
		// the flat global list. These sit inside Nirvana instead.
		Nirvana_Singleton_OverrideOrderGroupMgrWrap.Register(L);
		Nirvana_Singleton_RuntimeGUIMgrWrap.Register(L);
		// A submodule opened with no class registered in it, only to give the delegate a path:
		// Nirvana.ToggleClickHandler.PointerEventDelegate.
		L.BeginModule("ToggleClickHandler");
		L.RegFunction("PointerEventDelegate", new LuaCSFunction(Nirvana_ToggleClickHandler_PointerEventDelegate));
		L.EndModule();
		// One delegate entry per event-data kind (pointer, base and axis), matching the data types
		// registered in UnityEngine.EventSystems.
		L.BeginModule("EventTriggerListener");
		L.RegFunction("PointerEventDelegate", new LuaCSFunction(Nirvana_EventTriggerListener_PointerEventDelegate));
		L.RegFunction("BaseEventDelegate", new LuaCSFunction(Nirvana_EventTriggerListener_BaseEventDelegate));
		L.RegFunction("AxisEventDelegate", new LuaCSFunction(Nirvana_EventTriggerListener_AxisEventDelegate));
		L.EndModule();
		// Data-source delegates for Nirvana.ListView. Script supplies functions for cell creation,
		// count, size and recycling through these entries.
		L.BeginModule("ListView");
		L.RegFunction("GetCellDelegate", new LuaCSFunction(Nirvana_ListView_GetCellDelegate));
		L.RegFunction("CellCountDelegate", new LuaCSFunction(Nirvana_ListView_CellCountDelegate));
		L.RegFunction("GetCellSizeDelegate", new LuaCSFunction(Nirvana_ListView_GetCellSizeDelegate));
		L.RegFunction("RecycleCellDelegate", new LuaCSFunction(Nirvana_ListView_RecycleCellDelegate));
		L.EndModule();
		L.EndModule();
		// Reopens the top-level UIJoystick name so its JoystickMode enum is reached as
		// UIJoystick.JoystickMode.
		L.BeginModule("UIJoystick");
		UIJoystick_JoystickModeWrap.Register(L);
		L.EndModule();
		// Three levels deep: EnhancedUI, then the EnhancedScroller namespace, then, inside it, a
		// module named after the EnhancedScroller class. The tween enum therefore ends up at
		// EnhancedUI.EnhancedScroller.EnhancedScroller.TweenType, and the three EndModule calls
		// unwind those levels innermost first.
		L.BeginModule("EnhancedUI");
		L.BeginModule("EnhancedScroller");
		EnhancedUI_EnhancedScroller_EnhancedScrollerWrap.Register(L);
		EnhancedUI_EnhancedScroller_EnhancedScrollerCellViewWrap.Register(L);
		// These scroller delegates sit one level up from the class module, at
		// EnhancedUI.EnhancedScroller, so script builds them from the namespace table rather than
		// from the class.
		L.RegFunction("CellViewVisibilityChangedDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_CellViewVisibilityChangedDelegate));
		L.RegFunction("CellViewWillRecycleDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_CellViewWillRecycleDelegate));
		L.RegFunction("ScrollerScrolledDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerScrolledDelegate));
		L.RegFunction("ScrollerSnappedDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerSnappedDelegate));
		L.RegFunction("ScrollerScrollingChangedDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerScrollingChangedDelegate));
		L.RegFunction("ScrollerTweeningChangedDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerTweeningChangedDelegate));
		L.RegFunction("ScrollerScrollingEndDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerScrollingEndDelegate));
		L.RegFunction("ScrollerSnapJumpToCenterDelegate", new LuaCSFunction(EnhancedUI_EnhancedScroller_ScrollerSnapJumpToCenterDelegate));
		L.BeginModule("EnhancedScroller");
		EnhancedUI_EnhancedScroller_EnhancedScroller_TweenTypeWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.EndModule();
		// Top-level EasyTouch, not HedgehogTeam.EasyTouch. SwipeDirection therefore becomes
		// EasyTouch.SwipeDirection, next to the gesture class registered in the flat global list.
		L.BeginModule("EasyTouch");
		HedgehogTeam_EasyTouch_EasyTouch_SwipeDirectionWrap.Register(L);
		L.EndModule();
		L.BeginModule("EmojiTextSpace");
		EmojiTextSpace_EmojiTextWrap.Register(L);
		L.EndModule();
		// Spine gets its AnimationState type here and, in the Unity submodule, SkeletonGraphic
		// with its bone-update and mesh-generator delegate types.
		L.BeginModule("Spine");
		Spine_AnimationStateWrap.Register(L);
		L.BeginModule("Unity");
		Spine_Unity_SkeletonGraphicWrap.Register(L);
		L.RegFunction("UpdateBonesDelegate", new LuaCSFunction(Spine_Unity_UpdateBonesDelegate));
		L.RegFunction("MeshGeneratorDelegate", new LuaCSFunction(Spine_Unity_MeshGeneratorDelegate));
		// Reopens SkeletonGraphic inside Spine.Unity so that its renderer delegate reads as
		// Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate.
		L.BeginModule("SkeletonGraphic");
		L.RegFunction("SkeletonRendererDelegate", new LuaCSFunction(Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate));
		L.EndModule();
		L.EndModule();
		// Reopens the AnimationState name after Spine.Unity has been closed. TrackEntryDelegate
		// serves the track start, interrupt, end, complete and dispose events;
		// TrackEntryEventDelegate serves timeline events that carry an event payload.
		L.BeginModule("AnimationState");
		L.RegFunction("TrackEntryDelegate", new LuaCSFunction(Spine_AnimationState_TrackEntryDelegate));
		L.RegFunction("TrackEntryEventDelegate", new LuaCSFunction(Spine_AnimationState_TrackEntryEventDelegate));
		L.EndModule();
		L.EndModule();
		// Generic delegate instantiations are flattened into names by joining the type arguments
		// with underscores. For example, Action<int, float, float> becomes
		// System.Action_int_float_float. For Func the return type comes last, so Func_float_bool
		// takes a float and returns a bool.
		L.BeginModule("System");
		L.RegFunction("Action", new LuaCSFunction(System_Action));
		L.RegFunction("Predicate_int", new LuaCSFunction(System_Predicate_int));
		L.RegFunction("Action_int", new LuaCSFunction(System_Action_int));
		L.RegFunction("Comparison_int", new LuaCSFunction(System_Comparison_int));
		L.RegFunction("Func_int_int", new LuaCSFunction(System_Func_int_int));
		L.RegFunction("Action_float", new LuaCSFunction(System_Action_float));
		L.RegFunction("Action_string", new LuaCSFunction(System_Action_string));
		L.RegFunction("Action_int_float_float", new LuaCSFunction(System_Action_int_float_float));
		L.RegFunction("Action_string_UnityEngine_AnimatorStateInfo", new LuaCSFunction(System_Action_string_UnityEngine_AnimatorStateInfo));
		L.RegFunction("Action_bool_string", new LuaCSFunction(System_Action_bool_string));
		L.RegFunction("Action_UnityEngine_Canvas", new LuaCSFunction(System_Action_UnityEngine_Canvas));
		L.RegFunction("Action_UnityEngine_UI_Text", new LuaCSFunction(System_Action_UnityEngine_UI_Text));
		L.RegFunction("Action_bool", new LuaCSFunction(System_Action_bool));
		L.RegFunction("Action_UnityEngine_Playables_PlayableDirector", new LuaCSFunction(System_Action_UnityEngine_Playables_PlayableDirector));
		L.RegFunction("Action_double_int", new LuaCSFunction(System_Action_double_int));
		L.RegFunction("Action_float_float", new LuaCSFunction(System_Action_float_float));
		L.RegFunction("Action_bool_int", new LuaCSFunction(System_Action_bool_int));
		L.RegFunction("Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion", new LuaCSFunction(System_Action_UnityEngine_Camera_UnityEngine_Vector3_UnityEngine_Quaternion));
		L.RegFunction("Action_UnityEngine_GameObject", new LuaCSFunction(System_Action_UnityEngine_GameObject));
		L.RegFunction("Action_int_string", new LuaCSFunction(System_Action_int_string));
		L.RegFunction("Action_bool_int_string", new LuaCSFunction(System_Action_bool_int_string));
		L.RegFunction("Action_bool_string_string", new LuaCSFunction(System_Action_bool_string_string));
		L.RegFunction("Action_string_string", new LuaCSFunction(System_Action_string_string));
		L.RegFunction("Func_float_bool", new LuaCSFunction(System_Func_float_bool));
		L.RegFunction("Action_UnityEngine_GameObject_int", new LuaCSFunction(System_Action_UnityEngine_GameObject_int));
		L.RegFunction("Action_UnityEngine_Texture", new LuaCSFunction(System_Action_UnityEngine_Texture));
		L.RegFunction("Predicate_string", new LuaCSFunction(System_Predicate_string));
		L.RegFunction("Comparison_string", new LuaCSFunction(System_Comparison_string));
		L.RegFunction("Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent", new LuaCSFunction(System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent));
		L.RegFunction("Action_UnityEngine_Cubemap", new LuaCSFunction(System_Action_UnityEngine_Cubemap));
		L.RegFunction("Action_strings", new LuaCSFunction(System_Action_strings));
		// Names grow with nested generics. This entry's name spells out a bool followed by a
		// read-only NativeArray of bytes, segment by segment.
		L.RegFunction("Action_bool_Unity_Collections_NativeArray_byte_ReadOnly", new LuaCSFunction(System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly));
		L.RegFunction("Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer", new LuaCSFunction(System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer));
		L.RegFunction("Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult", new LuaCSFunction(System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult));
		L.RegFunction("Action_string_bool", new LuaCSFunction(System_Action_string_bool));
		L.RegFunction("Action_double", new LuaCSFunction(System_Action_double));
		L.RegFunction("Action_int_UnityEngine_Object", new LuaCSFunction(System_Action_int_UnityEngine_Object));
		L.RegFunction("Action_int_UnityEngine_GameObject", new LuaCSFunction(System_Action_int_UnityEngine_GameObject));
		L.RegFunction("Func_bool", new LuaCSFunction(System_Func_bool));
		L.RegFunction("Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair", new LuaCSFunction(System_Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair));
		L.RegFunction("Action_UnityEngine_AsyncOperation", new LuaCSFunction(System_Action_UnityEngine_AsyncOperation));
		// Collections and Generic are opened and closed while System is still open. The
		// list-of-strings wrap therefore resolves under System.Collections.Generic, and System
		// closes only after both.
		L.BeginModule("Collections");
		L.BeginModule("Generic");
		System_Collections_Generic_List_stringWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.EndModule();
		// Each platform audio class registered at the top level gets its nested ClipItem type
		// through a module of the same name, as in WebGLWXAudio.ClipItem; each is closed before
		// the next platform opens.
		L.BeginModule("WebGLWXAudio");
		WebGLWXAudio_ClipItemWrap.Register(L);
		L.EndModule();
		L.BeginModule("WebGLHWQuickAudio");
		WebGLHWQuickAudio_ClipItemWrap.Register(L);
		L.EndModule();
		L.BeginModule("WebGLOPPOAudio");
		WebGLOPPOAudio_ClipItemWrap.Register(L);
		L.EndModule();
		L.BeginModule("WebGLByteGameAudio");
		WebGLByteGameAudio_ClipItemWrap.Register(L);
		L.EndModule();
		L.BeginModule("VALDELOR");
		VALDELOR_VALDELORManagerHandlerWrap.Register(L);
		L.EndModule();
		// DG.Tweening holds DOTween's main entry class, tween, sequence and tweener types, the
		// loop, path, rotate and ease enums, and the callback and custom-ease delegate types that
		// script passes to OnComplete-style setters and SetEase.
		L.BeginModule("DG");
		L.BeginModule("Tweening");
		DG_Tweening_DOTweenWrap.Register(L);
		DG_Tweening_TweenWrap.Register(L);
		DG_Tweening_SequenceWrap.Register(L);
		DG_Tweening_TweenerWrap.Register(L);
		DG_Tweening_LoopTypeWrap.Register(L);
		DG_Tweening_PathModeWrap.Register(L);
		DG_Tweening_PathTypeWrap.Register(L);
		DG_Tweening_RotateModeWrap.Register(L);
		DG_Tweening_EaseWrap.Register(L);
		L.RegFunction("TweenCallback", new LuaCSFunction(DG_Tweening_TweenCallback));
		L.RegFunction("EaseFunction", new LuaCSFunction(DG_Tweening_EaseFunction));
		L.RegFunction("TweenCallback_int", new LuaCSFunction(DG_Tweening_TweenCallback_int));
		// Core holds the TweenerCore type that float tweens return, plus a getter and setter entry
		// for each value type. To tween a float from script, build a DOGetter_float that returns
		// the current value and a DOSetter_float that receives each step, then pass both to
		// DOTween.To with the end value and duration.
		L.BeginModule("Core");
		DG_Tweening_Core_TweenerCore_float_float_DG_Tweening_Plugins_Options_FloatOptionsWrap.Register(L);
		L.RegFunction("DOSetter_float", new LuaCSFunction(DG_Tweening_Core_DOSetter_float));
		L.RegFunction("DOGetter_float", new LuaCSFunction(DG_Tweening_Core_DOGetter_float));
		L.RegFunction("DOGetter_double", new LuaCSFunction(DG_Tweening_Core_DOGetter_double));
		L.RegFunction("DOSetter_double", new LuaCSFunction(DG_Tweening_Core_DOSetter_double));
		L.RegFunction("DOGetter_int", new LuaCSFunction(DG_Tweening_Core_DOGetter_int));
		L.RegFunction("DOSetter_int", new LuaCSFunction(DG_Tweening_Core_DOSetter_int));
		L.RegFunction("DOGetter_uint", new LuaCSFunction(DG_Tweening_Core_DOGetter_uint));
		L.RegFunction("DOSetter_uint", new LuaCSFunction(DG_Tweening_Core_DOSetter_uint));
		L.RegFunction("DOGetter_long", new LuaCSFunction(DG_Tweening_Core_DOGetter_long));
		L.RegFunction("DOSetter_long", new LuaCSFunction(DG_Tweening_Core_DOSetter_long));
		L.RegFunction("DOGetter_ulong", new LuaCSFunction(DG_Tweening_Core_DOGetter_ulong));
		L.RegFunction("DOSetter_ulong", new LuaCSFunction(DG_Tweening_Core_DOSetter_ulong));
		L.RegFunction("DOGetter_string", new LuaCSFunction(DG_Tweening_Core_DOGetter_string));
		L.RegFunction("DOSetter_string", new LuaCSFunction(DG_Tweening_Core_DOSetter_string));
		L.RegFunction("DOGetter_UnityEngine_Vector2", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
		L.RegFunction("DOSetter_UnityEngine_Vector2", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
		L.RegFunction("DOGetter_UnityEngine_Vector3", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
		L.RegFunction("DOSetter_UnityEngine_Vector3", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
		L.RegFunction("DOGetter_UnityEngine_Vector4", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
		L.RegFunction("DOSetter_UnityEngine_Vector4", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
		L.RegFunction("DOGetter_UnityEngine_Quaternion", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
		L.RegFunction("DOSetter_UnityEngine_Quaternion", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
		L.RegFunction("DOGetter_UnityEngine_Color", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Color));
		L.RegFunction("DOSetter_UnityEngine_Color", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Color));
		L.RegFunction("DOGetter_UnityEngine_Rect", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_Rect));
		L.RegFunction("DOSetter_UnityEngine_Rect", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_Rect));
		L.RegFunction("DOGetter_UnityEngine_RectOffset", new LuaCSFunction(DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
		L.RegFunction("DOSetter_UnityEngine_RectOffset", new LuaCSFunction(DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
		// Three EndModule calls close Core, Tweening and DG in that order, returning to the global
		// table.
		L.EndModule();
		L.EndModule();
		L.EndModule();
		L.BeginModule("Game");
		Game_GameObjectAttachWrap.Register(L);
		L.EndModule();
		// SrpEngine holds a singleton instantiation of the material manager, whose plain wrap is
		// also registered at the top level. Its WebGL child holds a setting type, a sprite attach
		// type and the net-client delegates.
		L.BeginModule("SrpEngine");
		SrpEngine_Singleton_MaterialMgrWrap.Register(L);
		L.BeginModule("WebGL");
		SrpEngine_WebGL_ActorAnimControllerSettingWrap.Register(L);
		SrpEngine_WebGL_SpriteAttachWrap.Register(L);
		// Connect, receive and disconnect delegate types for the base net client. Script builds
		// these to receive socket events on that client.
		L.BeginModule("BaseNetClient");
		L.RegFunction("ReceiveDelegate", new LuaCSFunction(SrpEngine_WebGL_BaseNetClient_ReceiveDelegate));
		L.RegFunction("DisconnectDelegate", new LuaCSFunction(SrpEngine_WebGL_BaseNetClient_DisconnectDelegate));
		L.RegFunction("ConnectDelegate", new LuaCSFunction(SrpEngine_WebGL_BaseNetClient_ConnectDelegate));
		L.EndModule();
		L.EndModule();
		L.EndModule();
		L.BeginModule("WeChatWASM");
		WeChatWASM_ClientRectWrap.Register(L);
		L.EndModule();
		// HedgehogTeam.EasyTouch holds the finger base type. The module nested inside, with the
		// class name EasyTouch again, carries every gesture delegate type, giving paths such as
		// HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler.
		L.BeginModule("HedgehogTeam");
		L.BeginModule("EasyTouch");
		HedgehogTeam_EasyTouch_BaseFingerWrap.Register(L);
		L.BeginModule("EasyTouch");
		L.RegFunction("TouchCancelHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchCancelHandler));
		L.RegFunction("Cancel2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_Cancel2FingersHandler));
		L.RegFunction("TouchStartHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchStartHandler));
		L.RegFunction("TouchDownHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchDownHandler));
		L.RegFunction("TouchUpHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchUpHandler));
		L.RegFunction("SimpleTapHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SimpleTapHandler));
		L.RegFunction("DoubleTapHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DoubleTapHandler));
		L.RegFunction("LongTapStartHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTapStartHandler));
		L.RegFunction("LongTapHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTapHandler));
		L.RegFunction("LongTapEndHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTapEndHandler));
		L.RegFunction("DragStartHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DragStartHandler));
		L.RegFunction("DragHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DragHandler));
		L.RegFunction("DragEndHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DragEndHandler));
		L.RegFunction("SwipeStartHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SwipeStartHandler));
		L.RegFunction("SwipeHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SwipeHandler));
		L.RegFunction("SwipeEndHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SwipeEndHandler));
		// The two-finger handlers mirror the single-finger ones above name for name, and add twist
		// and pinch, which exist only for two fingers.
		L.RegFunction("TouchStart2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchStart2FingersHandler));
		L.RegFunction("TouchDown2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchDown2FingersHandler));
		L.RegFunction("TouchUp2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TouchUp2FingersHandler));
		L.RegFunction("SimpleTap2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SimpleTap2FingersHandler));
		L.RegFunction("DoubleTap2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DoubleTap2FingersHandler));
		L.RegFunction("LongTapStart2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTapStart2FingersHandler));
		L.RegFunction("LongTap2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTap2FingersHandler));
		L.RegFunction("LongTapEnd2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_LongTapEnd2FingersHandler));
		L.RegFunction("TwistHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TwistHandler));
		L.RegFunction("TwistEndHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_TwistEndHandler));
		L.RegFunction("PinchHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_PinchHandler));
		L.RegFunction("PinchInHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_PinchInHandler));
		L.RegFunction("PinchOutHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_PinchOutHandler));
		L.RegFunction("PinchEndHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_PinchEndHandler));
		L.RegFunction("DragStart2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DragStart2FingersHandler));
		L.RegFunction("Drag2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_Drag2FingersHandler));
		L.RegFunction("DragEnd2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_DragEnd2FingersHandler));
		L.RegFunction("SwipeStart2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SwipeStart2FingersHandler));
		L.RegFunction("Swipe2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_Swipe2FingersHandler));
		L.RegFunction("SwipeEnd2FingersHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_SwipeEnd2FingersHandler));
		// Readiness and UI-hit handlers close the list. Three EndModule calls follow to unwind the
		// EasyTouch class module, the EasyTouch namespace and HedgehogTeam.
		L.RegFunction("EasyTouchIsReadyHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_EasyTouchIsReadyHandler));
		L.RegFunction("OverUIElementHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_OverUIElementHandler));
		L.RegFunction("UIElementTouchUpHandler", new LuaCSFunction(HedgehogTeam_EasyTouch_EasyTouch_UIElementTouchUpHandler));
		L.EndModule();
		L.EndModule();
		L.EndModule();
		// Back at the top level. The modules from here on reopen classes registered in the flat
		// global list only to attach the delegate types nested in them, as in
		// ClickManager.ClickGroundDelegate.
		L.BeginModule("ClickManager");
		L.RegFunction("ClickGroundDelegate", new LuaCSFunction(ClickManager_ClickGroundDelegate));
		L.EndModule();
		L.BeginModule("UIDrag");
		L.RegFunction("DropCallBackAction", new LuaCSFunction(UIDrag_DropCallBackAction));
		L.EndModule();
		// Three list data-source styles each get their own delegate entries. NumberOfCellsDelegate
		// appears in all three, but each is a distinct type under a different class, so script
		// must build it from the right table.
		L.BeginModule("ListViewDelegate");
		L.RegFunction("NumberOfCellsDelegate", new LuaCSFunction(ListViewDelegate_NumberOfCellsDelegate));
		L.RegFunction("CellViewSizeDelegate", new LuaCSFunction(ListViewDelegate_CellViewSizeDelegate));
		L.RegFunction("CellViewDelegate", new LuaCSFunction(ListViewDelegate_CellViewDelegate));
		L.EndModule();
		L.BeginModule("ListViewCell");
		L.RegFunction("RefreshCell", new LuaCSFunction(ListViewCell_RefreshCell));
		L.EndModule();
		L.BeginModule("ListViewSimpleDelegate");
		L.RegFunction("NumberOfCellsDelegate", new LuaCSFunction(ListViewSimpleDelegate_NumberOfCellsDelegate));
		L.RegFunction("CellSizeDelegate", new LuaCSFunction(ListViewSimpleDelegate_CellSizeDelegate));
		L.RegFunction("CellRefreshDelegate", new LuaCSFunction(ListViewSimpleDelegate_CellRefreshDelegate));
		L.EndModule();
		L.BeginModule("PageViewSimpleDelegate");
		L.RegFunction("NumberOfCellsDelegate", new LuaCSFunction(PageViewSimpleDelegate_NumberOfCellsDelegate));
		L.RegFunction("CellRefreshDelegate", new LuaCSFunction(PageViewSimpleDelegate_CellRefreshDelegate));
		L.RegFunction("CellRecycleDelegate", new LuaCSFunction(PageViewSimpleDelegate_CellRecycleDelegate));
		L.EndModule();
		L.BeginModule("WebGLSocketNetClient");
		L.RegFunction("ReceiveMessageDelegate", new LuaCSFunction(WebGLSocketNetClient_ReceiveMessageDelegate));
		L.EndModule();
		// Touch phase delegates for the web touch class. The names match EasyTouch's handlers, but
		// they are separate types reached through WebGLTouch.
		L.BeginModule("WebGLTouch");
		L.RegFunction("TouchStartHandler", new LuaCSFunction(WebGLTouch_TouchStartHandler));
		L.RegFunction("TouchDownHandler", new LuaCSFunction(WebGLTouch_TouchDownHandler));
		L.RegFunction("TouchUpHandler", new LuaCSFunction(WebGLTouch_TouchUpHandler));
		L.RegFunction("TouchCancelHandler", new LuaCSFunction(WebGLTouch_TouchCancelHandler));
		L.EndModule();
		// Closes the global module opened at the start. With this call the BeginModule and
		// EndModule counts balance, which has to hold before the preload block starts.
		L.EndModule();
		// Preloaded types are not registered now. Each entry records a name, an opener and a C#
		// type, so the wrap is built only on first use from script, or when an object of that type
		// is first pushed to script.
		L.BeginPreLoad();
		L.AddPreLoad("UnityEngine.MeshRenderer", LuaOpen_UnityEngine_MeshRenderer, typeof(UnityEngine.MeshRenderer));
		L.AddPreLoad("UnityEngine.CharacterController", LuaOpen_UnityEngine_CharacterController, typeof(UnityEngine.CharacterController));
		L.AddPreLoad("UnityEngine.CapsuleCollider", LuaOpen_UnityEngine_CapsuleCollider, typeof(UnityEngine.CapsuleCollider));
		L.AddPreLoad("UnityEngine.Animation", LuaOpen_UnityEngine_Animation, typeof(UnityEngine.Animation));
		L.AddPreLoad("UnityEngine.AnimationClip", LuaOpen_UnityEngine_AnimationClip, typeof(UnityEngine.AnimationClip));
		L.AddPreLoad("UnityEngine.AnimationState", LuaOpen_UnityEngine_AnimationState, typeof(UnityEngine.AnimationState));
		// Registered lazily like the entries above, so its table exists only after first use and
		// not right after this method returns.
		L.AddPreLoad("UnityEngine.SkinWeights", LuaOpen_UnityEngine_SkinWeights, typeof(UnityEngine.SkinWeights));
		L.EndPreLoad();
		// Logs elapsed seconds as a float. For example, a start reading of 3.20 and an end reading
		// of 3.45 log 0.25; lazily preloaded wraps are not part of this figure.
		Debugger.Log("Register lua type cost time: {0}", UnityEngine.Time.realtimeSinceStartup - start_time);
	}
}
