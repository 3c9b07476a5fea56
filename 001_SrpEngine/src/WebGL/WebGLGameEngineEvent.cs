/*
 * Holds the static login and role state set by script-side calls, and passes each lifecycle event
 * on to the WebGL loading, caching, warmup and profiling helpers. Role level, profession and sex
 * start at -1, and OnGameStop returns them to -1 along with the full-screen flag and the login
 * step. OnExcute advances loginStepAction from action strings, and only the enter-game-scene step
 * runs the work in OnEnterGameScene. Opening and closing the loading view switch the same three
 * budget limits off and back on, so the two calls are expected in pairs.
 */
using UnityEngine;
using Vector2 = Unity.Mathematics.float2;

namespace SrpEngine.WebGL
{
    public class WebGLGameEngineEvent
    {
        /// <summary>
        /// -1 means no role has been reported yet; OnSetNowRole, OnReqRoleLogin, OnRoleInfoAck and
        /// OnRoleLevelUp overwrite it.
        /// </summary>
        public static int roleLevel = -1;
        public static int roleProf = -1;
        public static int roleSex = -1;

        public static bool isInFullScreenView;
        public static LoginStepAction loginStepAction = LoginStepAction.None;

        /// <summary>
        /// Steps are numbered in login order; Normal is an alias of LoginStep_EnterGameScene, so
        /// both compare equal to 4.
        /// </summary>
        public enum LoginStepAction
        {
            None = 0,
            LoginStep_OpenLoginView = 1,
            LoginStep_StartGame = 2,
            LoginStep_CloseLoginView = 3,
            LoginStep_EnterGameScene = 4,
            Normal = LoginStep_EnterGameScene,
        }

        /// <summary>
        /// Puts every static field back to its initial value, so a later session starts with the
        /// unset -1 role and the None step.
        /// </summary>
        public static void OnGameStop()
        {
            roleLevel = -1;
            roleProf = -1;
            roleSex = -1;
            isInFullScreenView = false;
            loginStepAction = LoginStepAction.None;
        }

        /// <summary>
        /// 执行JS动作
        /// </summary>
        /// <param name="action"></param>
        public static void OnExcute(string action)
        {
            Debug.LogFormat("[WebGLGameEngineEvent] OnExcute : {0}", action);
            // Matching is exact and case-sensitive; any other string only produces the log line
            // above and leaves loginStepAction unchanged.
            if (action == "LoginStep_OpenLoginView")
            {
                loginStepAction = LoginStepAction.LoginStep_OpenLoginView;
            }
            else if (action == "LoginStep_StartGame")
            {
                loginStepAction = LoginStepAction.LoginStep_StartGame;
            }
            else if (action == "LoginStep_CloseLoginView")
            {
                loginStepAction = LoginStepAction.LoginStep_CloseLoginView;
            }
            else if(action == "LoginStep_EnterGameScene")
            {
                loginStepAction = LoginStepAction.LoginStep_EnterGameScene;
                // The step is stored before the scene hooks run, so any code they call sees
                // LoginStep_EnterGameScene.
                OnEnterGameScene();
            }
        }

        /// <summary>
        /// Stores the role data without the born-scene preload that OnReqRoleLogin adds.
        /// </summary>
        public static void OnSetNowRole(int level, int prof, int sex)
        {
            roleLevel = level;
            roleProf = prof;
            roleSex = sex;
        }
        /// <summary>
        /// Lua发出选角完毕
        /// </summary>
        public static void OnReqRoleLogin(int level, int prof, int sex)
        {
            roleLevel = level;
            roleProf = prof;
            roleSex = sex;
            Debug.LogFormat("[WebGLGameEngineEvent], OnReqRoleLogin: level={0}, prof={1}, sex={2}", roleLevel, roleProf, roleSex);
            // A level of 1 or lower queues a preload of the born scene assets, chosen by
            // profession and sex.
            if (level <= 1)
            {
                WebGLBundleCache.baseRes.TryAddBornScenePreloadAsset(prof, sex);
            }
        }

        /// <summary>
        /// 收到角色信息（可能是服务器返回）
        /// </summary>
        public static void OnRoleInfoAck(int level)
        {
            roleLevel = level;
            ShaderWarmup.StartWarmup(0.3f, 0.3f);
        }

        /// <summary>
        /// 请求启动lua流程（Lua代码执行前）
        /// </summary>
        public static void OnRequireGameLuaBegin()
        {
            WebGLBundleCache.baseRes.StartLoadEnterGameSceneRes();
        }

        /// <summary>
        /// 请求启动lua流程（Lua代码执行后）
        /// </summary>
        public static void OnRequireGameLuaEnd()
        {
            
        }

        /// <summary>
        /// 进入游戏场景
        /// </summary>
        static void OnEnterGameScene()
        {
            // Runs once per entry to the game scene through OnExcute. Unused shared buffers are
            // destroyed after both warmups stop, and the login log is completed through both
            // WebGLLoginLog and WebGLSharedBuffers.
            WebGLDiskCache.OnEnterGameScene();
            WebGLJSGC.OnEnterGameScene();
            //矫正后台加载优先级
            WebGLLoadUtility.CalcBackgroundLoadingPriority();
            //停止着色器与文字预热
            ShaderWarmup.StopWarmup();
            TextWarmup.StopWarmup();
            WebGLSharedBuffers.DestroyAllUnused();
            WebGLLoginLog.TryCompleteLoginLog();
            WebGLSharedBuffers.TryCompleteLoginLog();
            
            WebGLProfiles.OnEnterGameScene();
        }

        /// <summary>
        /// 角色升级
        /// </summary>
        public static void OnRoleLevelUp(int level)
        {
            // The level is stored before the OnRoleLevelChange calls, so anything they read from
            // roleLevel already holds the new value.
            roleLevel = level;
            //根据新的角色等级重新计算开始偷取策略
            WebGLStealDownload.OnRoleLevelChange();
            WebGLStealLoad.OnRoleLevelChange();
            WebGLDiskCache.OnRoleLevelChange();
            //矫正后台加载优先级
            WebGLLoadUtility.CalcBackgroundLoadingPriority();
            WebGLProfiles.OnRoleLevelUp(level);
        }

        /// <summary>
        /// 进入加载场景
        /// </summary>
        public static void OnOpenLoadingSceneView()
        {
            // Lifts the budget limits of GameObjects, asset pools and the network client while the
            // loading view is shown; OnCloseLoadingSceneView turns all three back on.
            GameObjects.isUseBudgetLimit = false;
            WebGLAssetPools.isUseBudgetLimit = false;
            BaseNetClient.SetUseProcessBudgetLimit(false);
        }
        /// <summary>
        /// 退出加载场景
        /// </summary>
        public static void OnCloseLoadingSceneView()
        {
            GameObjects.isUseBudgetLimit = true;
            WebGLAssetPools.isUseBudgetLimit = true;
            BaseNetClient.SetUseProcessBudgetLimit(true);
        }


        /// <summary>
        /// 设置当前是否进入了全屏视图
        /// </summary>
        public static void SetIsInFullScreenView(bool isInFullScreenView)
        {
            // The field and the UI high-priority setting are updated before priorities are
            // recalculated, so the recalculation sees the new full-screen state.
            WebGLGameEngineEvent.isInFullScreenView = isInFullScreenView;
            WebGLLoadUtility.SetIsUseUIHighPriority(isInFullScreenView);
            //矫正后台加载优先级
            WebGLLoadUtility.CalcBackgroundLoadingPriority();
        }

        /// <summary>
        /// 记录其他事件
        /// </summary>
        /// <param name="eventName"></param>
        public static void OnOtherEvent(string eventName)
        {
            WebGLProfiles.OnOtherEvent(eventName);
        }

        /// <summary>调用该接口记录登录过程中的步骤(客户端本地操作步骤)</summary>
        public static void LogStep(string step)
        {
            // Steps are dropped unless the login log is open; recorded steps get a [LuaLogStep]
            // prefix.
            if (WebGLLoginLog.isOpenLog)
            {
                WebGLLoginLog.LogStep(string.Format("[LuaLogStep] {0}", step));
            }
        }
    }
}
